using UnityEngine;

public class LevelsCheckPoints : MonoBehaviour
{
	public static int counter = 0;			// checkpoint.cs adds one for each checkpoint passed.

	void Start ()
	{
		counter = 0;
	}
}
