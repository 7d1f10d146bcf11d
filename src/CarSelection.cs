using UnityEngine;
using UnityEngine.UI;

public class CarSelection : MonoBehaviour
{
	public GameObject car1;				// These are the three game objects that are intialized. In the 
										// beginning the car1 game object is turned on.
	public GameObject car2;
	public GameObject car3;

	public GameObject c1;				//c1,c2 and c3 are the cars with their respective names. 
	public GameObject c2;
	public GameObject c3;
	public GameObject c4;

	public GameObject right;
	public GameObject left;
	public GameObject purchase;

	public GameObject free;
	public GameObject lock2;
	public GameObject select;
	public GameObject lock3;
	public GameObject lowbalane;

	public GameObject temp;
	public GameObject prize;


	public static int counter;
	public Text cashtext;
	public Text prizetext;
	public static int cash;

	/// <summary>
	/// Set in Start, so Instance stays null until this screen's Start has run.
	/// </summary>
	private static CarSelection instance;

	public static CarSelection Instance
	{
		get
		{
			return instance;
		}
	}

	void Start () 
	{
		instance = this;
		// counter is static and would keep the last shown car across loads, so each visit to this
		// screen starts at car 1.
		counter = 1;
		AdsManager.Instance.HideAdmobLargeBannerAtBottomLeft ();
		AdsManager.Instance.HideAdmobLargeBannerAtBottomRight ();
	}

	void Update () 
	{

		// Read every frame, so the coin display follows a purchase made in Buycar without a
		// separate refresh.
		cash = PlayerPrefs.GetInt ("TotalCash");
		cashtext.text = "" + cash;					// Here we keep the total number of coins,player has got.

		// counter picks the shown car, 1 to 3. Each branch sets its widgets, so the screen depends
		// only on counter and the saved flags.
		if (counter == 1) 
		{
			// The first car is free, so it is stored as owned whenever it is shown.
			PlayerPrefs.SetInt ("car1", 1);
			car1.SetActive (true);
			car2.SetActive (false);
			car3.SetActive (false);

			// The name of the car is going to be shown at the top.
			c1.SetActive (true);
			c2.SetActive (false);
			c3.SetActive (false);

			// We can only move right
			right.SetActive (true);
			left.SetActive (false);
			lock2.SetActive(false);

			// the price of the car. Only for free
			free.SetActive(true);
			purchase.SetActive(false);
			select.SetActive(true);

			// Cost is not shown for free.
			prize.SetActive(false);
			prizetext.text="";
		}

		if (counter == 2) 
		{
			print (counter);
			car1.SetActive (false);
			car2.SetActive (true);
			car3.SetActive (false);

			// The name of the car is going to be shown at the top.
			c1.SetActive (false);
			c2.SetActive (true);
			c3.SetActive (false);

			// We can move right and left both.
			right.SetActive (true);
			left.SetActive (true);
			lock3.SetActive(false);

			// This car is not free, so the purchase option is shown.
			purchase.SetActive(true);
			free.SetActive(false);

			// Buycar sets c2 to 1. An unsaved key reads as 0, so the car shows locked.
			if (PlayerPrefs.GetInt("c2") == 1)
			{
				lock2.SetActive(false);			// The car is unlocked if the player has made the purchase.
				select.SetActive(true);
				purchase.SetActive(false);
				prizetext.text="prize: 500";
				prize.SetActive(true);

			}
			else
			{
				lock2.SetActive(true);			 // Car is still locked if the player has not made the purchase.
				select.SetActive(false);
				prizetext.text="prize:500";
				prize.SetActive(false);

			}
		}
		if (counter == 3)
		{
			car1.SetActive (false);
			car2.SetActive (false);
			car3.SetActive (true);
			
			// The name of the car is going to be shown at the top.
			c1.SetActive (false);
			c2.SetActive (false);
			c3.SetActive (true);
			
			// We can only move left.
			right.SetActive (false);
			left.SetActive (true);
			lock2.SetActive(false);
			purchase.SetActive(true);

			if (PlayerPrefs.GetInt("c3") == 1)
			{
				lock3.SetActive(false);			// Car is unlocked if the player makes the purchase.
				select.SetActive(true);
				purchase.SetActive(false);
				prizetext.text="prize: 1000";
				prize.SetActive(true);

			}
			else
			{
				lock3.SetActive(true);			// Car is still locked if the player has not made the purchase.
				select.SetActive(false);
				prizetext.text="prize:1000";
				prize.SetActive(false);
				
			}

		}		
	}

	public void go()
	{
		Application.LoadLevel ("Level Selection");
	}

	public void back()
	{
		Application.LoadLevel ("Main menue");
		AdsManager.Instance.ShowBackPressAds (AdsTypeAndDefaultSetting.LevelSelectionBack);
	}

	public void Left()
	{
		// The arrow buttons are hidden at the ends, so normal use keeps counter within 1 to 3.
		if (counter >= 1 && counter <= 3) 
		{
			counter--;
	    }
    }
	public void Right()
	{
		if (counter <= 3 && counter >= 1)
		{
			counter++;
		}
	}

	public void Buycar()			// If the player makes the purchase then the cash will keep on decreasing.
	{	
		if (counter == 2)			// if the counter = 2 that means the player wants to buy the 2nd car.
		{
			int cas2=PlayerPrefs.GetInt("TotalCash");
			// For example, 1200 coins buying this car leaves 700 saved, and c2 becomes 1.
			if (cas2>=500 && PlayerPrefs.GetInt("c2")!=1)
			{
				cas2-=500;
				PlayerPrefs.SetInt("TotalCash",cas2);
				PlayerPrefs.SetInt("c2",1);
			}
			else
			{
				lowbalane.SetActive(true);				// Low balance is the text that is activated if there are not enough coins for the player to buy the car.
			}

		}
		if (counter == 3)			// if the counter = 3 that means the player wants to buy the 3rd car.
		{
			int cas3=PlayerPrefs.GetInt("TotalCash");
			if (cas3>=1000 && PlayerPrefs.GetInt("c3")!=1)
			{
				cas3-=1000;			// As the 3rd car is more costlier. Thus the price is higher.
				PlayerPrefs.SetInt("TotalCash",cas3);
				PlayerPrefs.SetInt("c3",1);
			}
			else
			{
				lowbalane.SetActive(true);				
			}			
		}	


	}
}
