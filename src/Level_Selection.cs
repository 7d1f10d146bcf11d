using UnityEngine;

public class Level_Selection : MonoBehaviour
{
	public static int lvlno;			// The level (1-10) that gameplay sets up.

	public void level(int no)			// The level buttons. A locked level's button does nothing.
	{
		// Level 1 is always open; level N opens once level N-1 is complete. gameplay saves level 1
		// as "lvl" and the others as "lvl2" ... "lvl10".
		if (no == 1 || PlayerPrefs.GetInt (no == 2 ? "lvl" : "lvl" + (no - 1)) == 1)
		{
			lvlno = no;
			Application.LoadLevel ("gameplay");
		}
	}
}
