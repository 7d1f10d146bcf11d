/*
 * Runs one driving level: Start activates the chosen car, finds it by tag, moves it to the chosen
 * level's spawn point and enables that level's object, and Update then watches the static flags on
 * the parking and accident types. While all four parking flags are true, the Health image drains
 * until the level counts as complete; the cash reward and an unlock key are then saved once to
 * PlayerPrefs. A true accident flag instead greys out the run and shows the fail panel. The
 * remaining public methods drive the camera, pause and scene buttons, and each one that leaves a
 * near-zero time scale resets it to 1 before loading a scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using AdsforUnityNamespace;
using UnityEngine.Advertisements;

public class gameplay : MonoBehaviour {


	public GameObject pause;
	public GameObject lvlcomplete;
	public GameObject fail;
	public GameObject rcc_canvas;
	private GameObject Body;
	private GameObject player;
	private GameObject playertag;
	public GameObject lvl1;
	public GameObject lvl2;
	public GameObject lvl3;
	public GameObject lvl4;
	public GameObject lvl5;
	public GameObject lvl6;
	public GameObject lvl7;
	public GameObject lvl8;
	public GameObject lvl9;
	public GameObject lvl10;
	public GameObject sound;
	public GameObject player1;
	public GameObject player2;
	public GameObject player3;
	public GameObject player4;
	public Image Health;
	private bool levlcomplete;
	private bool once;
	private bool ad;
	public GameObject Sound;
	private int cash;
	private int savecash;
	public GameObject cam1;
	public GameObject cam2;
	public GameObject cam3;


	/// <summary>
	/// Set in Start rather than Awake, so Instance stays null until this object's first frame.
	/// </summary>
	static private gameplay instance;
	static public gameplay Instance { get { return instance; } }

	// Use this for initialization
	void Start () {
		instance = this;
		// Cash earned in this level is added to this value, so the saved total carries over
		// between levels.
		savecash = PlayerPrefs.GetInt ("TotalCash");
		Time.timeScale = 1;
		levlcomplete = false;
		once = true;
		ad = true;
		// Banners shown by an earlier pause, fail or completion screen are hidden at the start of
		// play.
		AdsManager.Instance.HideAdmobLargeBannerAtBottomLeft();
		AdsManager.Instance.HideAdmobLargeBannerAtBottomRight();

		RCC_Settings.Instance.useAccelerometerForSteering=false;
		RCC_Settings.Instance.useSteeringWheelForSteering=true;


		// Each of the values 1 to 3 activates exactly one car and deactivates the others.
		if(CarSelection.counter==1){
			player1.SetActive (true);
			player2.SetActive (false);
			player3.SetActive (false);
			player4.SetActive (false);
		}
		if(CarSelection.counter==2){
			player2.SetActive (true);
			player1.SetActive (false);
			player3.SetActive (false);
			player4.SetActive (false);
		}
		if(CarSelection.counter==3){
			player3.SetActive (true);
			player1.SetActive (false);
			player2.SetActive (false);
			player4.SetActive (false);
		}




		// This must come after the car activation above, because FindWithTag only returns active
		// objects; the active car is then the one that gets moved.
		playertag = GameObject.FindWithTag ("Player");
		Body = GameObject.FindWithTag ("body");
		if (Level_Selection.lvlno==1) {
			playertag.transform.position = new Vector3 (1153.61f, 19.98f, 1160.83f);
			// Pitch and roll are copied from this object's rotation and only the yaw is replaced,
			// so level 4, for example, spawns the car facing 270 degrees.
			Vector3 lvl1rotation = transform.rotation.eulerAngles;
			lvl1rotation.y = 180;
			playertag.transform.rotation = Quaternion.Euler (lvl1rotation);
			lvl1.SetActive (true);
		}
		if (Level_Selection.lvlno==2) {
			playertag.transform.position = new Vector3 (1091.633f, 20.14f, 817.9657f);
			Vector3 lvl2rotation = transform.rotation.eulerAngles;
			lvl2rotation.y = 0;
			playertag.transform.rotation = Quaternion.Euler (lvl2rotation);
			lvl2.SetActive (true);
		}
		if (Level_Selection.lvlno==3) {
			playertag.transform.position = new Vector3 (799f, 19.85f, 978.24f);
			Vector3 lvl3rotation = transform.rotation.eulerAngles;
			lvl3rotation.y = 180;
			playertag.transform.rotation = Quaternion.Euler (lvl3rotation);
			lvl3.SetActive (true);

		}
		if (Level_Selection.lvlno==4) {
			playertag.transform.position = new Vector3 (1045.52f, 20.13f, 1184.987f);
			Vector3 lvl4rotation = transform.rotation.eulerAngles;
			lvl4rotation.y = 270;
			playertag.transform.rotation = Quaternion.Euler (lvl4rotation);
			lvl4.SetActive (true);

		}

		if (Level_Selection.lvlno==5) {
			playertag.transform.position = new Vector3 (870.4f, 19.93f, 1179.5f);
			Vector3 lvl5rotation = transform.rotation.eulerAngles;
			lvl5rotation.y = 90;
			playertag.transform.rotation = Quaternion.Euler (lvl5rotation);
			lvl5.SetActive (true);

		}
		if (Level_Selection.lvlno==6) {
			playertag.transform.position = new Vector3 (1093.182f, 20.04f, 838.5f);
			Vector3 lvl6rotation = transform.rotation.eulerAngles;
			lvl6rotation.y = 180;
			playertag.transform.rotation = Quaternion.Euler (lvl6rotation);
			lvl6.SetActive (true);

		}
		if (Level_Selection.lvlno==7) {
			playertag.transform.position = new Vector3 (567.8003f, 20.7f, 1071.7f);
			Vector3 lvl7rotation = transform.rotation.eulerAngles;
			lvl7rotation.y = 180;
			playertag.transform.rotation = Quaternion.Euler (lvl7rotation);
			lvl7.SetActive (true);

		}
		if (Level_Selection.lvlno==8) {
			playertag.transform.position = new Vector3 (1155.57f, 19.96f, 1132.84f);
			Vector3 lvl8rotation = transform.rotation.eulerAngles;
			lvl8rotation.y = 360;
			playertag.transform.rotation = Quaternion.Euler (lvl8rotation);
			lvl8.SetActive (true);

		}
		if (Level_Selection.lvlno==9) {
			playertag.transform.position = new Vector3 (801.3413f, 20.05f, 1163.48f);
			Vector3 lvl9rotation = transform.rotation.eulerAngles;
			lvl9rotation.y = 180;
			playertag.transform.rotation = Quaternion.Euler (lvl9rotation);
			lvl9.SetActive (true);

		}
		if (Level_Selection.lvlno==10) {
			playertag.transform.position = new Vector3 (999.8f, 20.4f, 1260.3f);
			Vector3 lvl10rotation = transform.rotation.eulerAngles;
			lvl10rotation.y = 90;
			playertag.transform.rotation = Quaternion.Euler (lvl10rotation);
			lvl10.SetActive (true);

		}
			

	}


	
	// Update is called once per frame
	void Update () {
		print (CarSelection.counter);
		// All four parking flags are needed together to drain the bar; otherwise it refills.
		// Starting from a full bar of 1, draining takes about 1 / 0.008 = 125 frames, so the time
		// depends on frame rate.
		if(parking1.park && parking2.park && parking3.park && parking4.park ){
			Health.fillAmount-=0.008f;
		}
		else{Health.fillAmount+=0.005f;
		}

		// Image.fillAmount is clamped to 0..1, so the bar reaches exactly 0 rather than going
		// negative.
		if(Health.fillAmount <=0){
			lvlcomplete.SetActive (true);
			levlcomplete = true;
			rcc_canvas.SetActive (false);
			// Update is called once per frame whatever the time scale, so this block runs again
			// every frame; the once flag stops the reward from being repeated.
			Time.timeScale = 0.001f;
			if(once){
				AdsManager.Instance.ShowAdmobLargeBannerAtBottomLeft();
				AdsManager.Instance.ShowLevelPauseCompleteQuitAds(AdsTypeAndDefaultSetting.levelcomplete);
				// Every level pays 175. Level 1 saves its unlock under the key "lvl", while levels
				// 2 to 10 use "lvl" followed by the number.
				if (Level_Selection.lvlno == 1) {
					cash = 175;
					PlayerPrefs.SetInt("lvl",1);
					// Example: a saved total of 500 becomes 675 and is written straight back to
					// TotalCash.
					savecash = savecash + cash;
					PlayerPrefs.SetInt ("TotalCash", savecash);
				}
				if (Level_Selection.lvlno == 2) {
					cash = 175;
					PlayerPrefs.SetInt("lvl2",1);
					savecash = savecash + cash;
					PlayerPrefs.SetInt ("TotalCash", savecash);
				}
				if (Level_Selection.lvlno == 3) {
					cash = 175;
					PlayerPrefs.SetInt("lvl3",1);
					savecash = savecash + cash;
					PlayerPrefs.SetInt ("TotalCash", savecash);
				
				}
				if (Level_Selection.lvlno == 4) 
				{
					cash = 175;
					PlayerPrefs.SetInt("lvl4",1);
					savecash = savecash + cash;
					PlayerPrefs.SetInt ("TotalCash", savecash);
				
				}
				if (Level_Selection.lvlno == 5) 
				{
					cash = 175;
					PlayerPrefs.SetInt("lvl5",1);
					savecash = savecash + cash;
					PlayerPrefs.SetInt ("TotalCash", savecash);
				
				}
				if (Level_Selection.lvlno == 6) 
				{
					cash = 175;
					PlayerPrefs.SetInt("lvl6",1);
					savecash = savecash + cash;
					PlayerPrefs.SetInt ("TotalCash", savecash);
				
				}
				if (Level_Selection.lvlno == 7) 
				{
					cash = 175;
					PlayerPrefs.SetInt("lvl7",1);
					savecash = savecash + cash;
					PlayerPrefs.SetInt ("TotalCash", savecash);
				
				}
				if (Level_Selection.lvlno == 8) 
				{
					cash = 175;
					PlayerPrefs.SetInt("lvl8",1);
					savecash = savecash + cash;
					PlayerPrefs.SetInt ("TotalCash", savecash);
				
				}
				if (Level_Selection.lvlno == 9) {
					cash = 175;
					PlayerPrefs.SetInt("lvl9",1);
					savecash = savecash + cash;
					PlayerPrefs.SetInt ("TotalCash", savecash);
				
				}
				if (Level_Selection.lvlno == 10) 
				{
					cash = 175;
					PlayerPrefs.SetInt("lvl10",1);
					savecash = savecash + cash;
					PlayerPrefs.SetInt ("TotalCash", savecash);
				
				}
			
				once = false;
			}
		}
		// Nothing here clears the accident flag, so these steps run on every frame while it stays
		// true, and a new wait coroutine starts each time; the ad flag limits the ads to one
		// showing.
		if (accident.lvlfail) {
			Body.GetComponent<Renderer> ().material.color = Color.black;
			// Making the rigidbody kinematic stops physics from moving the car any further.
			playertag.GetComponent<Rigidbody> ().isKinematic = true;
			StartCoroutine ("wait");
			rcc_canvas.SetActive (false);
			if (ad) {
				AdsManager.Instance.ShowAdmobLargeBannerAtBottomLeft();
				AdsManager.Instance.ShowLevelPauseCompleteQuitAds(AdsTypeAndDefaultSetting.levelFailed);
				ad = false;


			}
		}
	}
	/// <summary>
	/// Cycles cam1 to cam2 to cam3 and back to cam1. The active camera is read from the hierarchy,
	/// and if none of the three is active, nothing changes.
	/// </summary>
	public void camerachange(){
		if (cam1.activeInHierarchy) {
			cam1.SetActive (false);
			cam2.SetActive (true);
			cam3.SetActive (false);
		} else if (cam2.activeInHierarchy) {
			cam1.SetActive (false);
			cam2.SetActive (false);
			cam3.SetActive (true);
		} else if(cam3.activeInHierarchy) {
			cam1.SetActive (true);
			cam2.SetActive (false);
			cam3.SetActive (false);
		}

	}

	public void paused(){
		pause.SetActive (true);
		// The time scale is set near zero rather than to zero, so the game runs very slowly
		// instead of fully stopping.
		Time.timeScale = 0.0001f;
		rcc_canvas.SetActive (false);
		AdsManager.Instance.ShowAdmobLargeBannerAtBottomLeft();

		AdsManager.Instance.ShowLevelPauseCompleteQuitAds(AdsTypeAndDefaultSetting.Pause);
	
	}
	/// <summary>
	/// Reverses paused: it restores full speed, hides the left banner and brings back the driving
	/// controls.
	/// </summary>
	public void resumed(){
		Time.timeScale = 1;
		AdsManager.Instance.HideAdmobLargeBannerAtBottomLeft();
		pause.SetActive (false);
		rcc_canvas.SetActive (true);
		print ("11111111111111");
	}

	/// <summary>
	/// This returns to the menu at normal speed and clears the chosen level number.
	/// </summary>
	public void home(){
		// Time.timeScale is global and persists across scene loads, so it has to be reset before
		// leaving a slowed or paused level.
		Time.timeScale = 1;
		Application.LoadLevel("Main Menue");
		Level_Selection.lvlno=0;
	}
	public void restart(){
        Time.timeScale = 1;
		// Reloads the current scene by index, which reruns Start with the same car and level
		// selection.
		Application.LoadLevel(Application.loadedLevel);
	}
	/// <summary>
	/// Started by name from Update on a failed level. With a zero wait, the fail panel appears on
	/// the coroutine's next resume.
	/// </summary>
	IEnumerator wait(){
		yield return new WaitForSeconds (0.0f);
		fail.SetActive (true);
	}
	/// <summary>
	/// Loads the car selection scene at normal speed.
	/// </summary>
	public void Next(){
		Time.timeScale = 1;
		Application.LoadLevel ("CarSelection");
	}
	/// <summary>
	/// Opens the game's store page in the platform's browser or store app.
	/// </summary>
	public void rate(){
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.elvavel.city.drive.car.samulator");

	}
}
