using UnityEngine;

public class accident : MonoBehaviour
{
	public static bool lvlfail = false;

	// Use this for initialization
	void Start ()
	{
		// Static, so it keeps its value across scene loads; resetting here starts each level
		// unfailed.
		lvlfail = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	} 

	void OnCollisionEnter(Collision col)		// collider mees agr vehicle se lag ey to wo "lvlfail" hojta ha
	{
		if (col.gameObject.tag == "accident" || col.collider.tag == "Vehicle" || col.collider.tag == "Human")
		{
			lvlfail = true;
			print ("level fail");

		}
		if (col.collider.tag == "Vehicle") {
			
			lvlfail = true;
			print ("level fail");

		}
	}
}
