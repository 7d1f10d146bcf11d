using UnityEngine;
using System.Collections;

public class checkpoint : MonoBehaviour {
	
	public static bool check = false;
	private GameObject obj;

	// Use this for initialization
	void Start () 
	{
		check = false;
	}
	
	// Update is called once per frame
	void Update () 
	{

	}

	void OnTriggerEnter(Collider other)			// This checks that if the player has passed the checkpoint.
	{
			if (other.gameObject.tag == ("Player"))
			{		
				// Deactivating the checkpoint after counting stops further trigger events from it,
				// so each checkpoint adds one.
				LevelsCheckPoints.counter++;			// This is a variable in the 
				gameObject.SetActive(false);			// LevelsCheckPoints script.
			}

	}

	IEnumerator wait()		// Delay is used.
	{
		yield return new WaitForSeconds(1f);
		obj.SetActive (false);
	}
}
