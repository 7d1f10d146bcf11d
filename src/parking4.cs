using UnityEngine;

public class parking4 : MonoBehaviour
{
	public static bool park = false;			// gameplay drains its meter while all four spots are taken.

	void Start ()
	{
		park = false;
	}

	void OnTriggerEnter(Collider other)			// The car is in this spot.
	{
		if (other.gameObject.tag == "Player")
		{
			park = true;
		}
	}

	void OnTriggerExit(Collider other)			// The car has left this spot.
	{
		if (other.gameObject.tag == "Player")
		{
			park = false;
		}
	}
}
