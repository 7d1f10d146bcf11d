// One short test for each thing the game does, then the rules that they rest on, each played
// from the car screen on through the example's own scenes and typed lines. The scripts share
// static state, so the tests of this one class run one at a time, each from a cleared state.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Play swaps the console streams so that Program.Main reads a test's lines, and everything it
/// prints comes back as one string. All, Shows and Count then pick that string apart by prefix, by
/// active name or by substring. Show results are compared in order, so index 0 is the first show.
/// </summary>
public class GameTests
{
	/// <summary>
	/// The meter test takes the first six of these, so it reaches the spots without the final
	/// frames 130, which runs 131 frames counting the frame after it.
	/// </summary>
	static readonly string[] WinLevel1 = { "go", "level 1", "enter parking1", "enter parking2", "enter parking3", "enter parking4", "frames 130" };

	/// <summary>
	/// xUnit makes a new instance for each test, so this runs before every one. RCC_Settings is not
	/// reset here, so the one test that reads it sets it first.
	/// </summary>
	public GameTests ()
	{
		PlayerPrefs.DeleteAll ();
		Level_Selection.lvlno = 0;
		Time.timeScale = 1;
	}

	static string Play (params string[] lines)
	{
		StringWriter output = new StringWriter ();
		// StringReader gives null after the last line, which ends Main's loop; print writes to
		// standard error and is not captured.
		Console.SetIn (new StringReader (string.Join ("\n", lines)));
		Console.SetOut (output);
		Program.Main ();
		return output.ToString ();
	}

	// What each `show` printed behind the prefix.
	static string[] All (string output, string prefix)
	{
		// TrimEnd drops the carriage return that WriteLine leaves where the line end is two
		// characters.
		return output.Split ('\n').Where (l => l.StartsWith (prefix)).Select (l => l.Substring (prefix.Length).TrimEnd ()).ToArray ();
	}

	static void Shows (string active, string shown, string hidden)
	{
		// Names match whole, so car1 is not found inside car12.
		string[] names = active.Split (' ');
		foreach (string name in shown.Split (' '))
			Assert.Contains (name, names);
		foreach (string name in hidden.Split (' '))
			Assert.DoesNotContain (name, names);
	}

	/// <summary>
	/// Escape makes the text match literally; matches are counted without overlap.
	/// </summary>
	static int Count (string output, string text) { return Regex.Matches (output, Regex.Escape (text)).Count; }

	/// <summary>
	/// Right, Right, Left ends on car 2, and with 300 coins lock2 is shown and select is hidden.
	/// </summary>
	[Fact]
	public void RightAndLeftBrowseTheCars ()
	{
		PlayerPrefs.SetInt ("TotalCash", 300);
		string output = Play ("Right", "Right", "Left", "show");
		Shows (All (output, "active: ")[0], "car2 c2 right left lock2", "car1 car3 c1 c3 select");
		Assert.Contains ("text prizetext: prize:500", output);
		Assert.Contains ("text cashtext: 300", output);
	}

	/// <summary>
	/// 1200 less 500 leaves 700; the second Buycar on the same car takes nothing.
	/// </summary>
	[Fact]
	public void BuycarPaysOnceForACar ()
	{
		PlayerPrefs.SetInt ("TotalCash", 1200);
		string output = Play ("Right", "Buycar", "Buycar", "show");
		Assert.Equal ("TotalCash=700 c2=1 car1=1", All (output, "prefs: ")[0]);
		Shows (All (output, "active: ")[0], "select lowbalane", "lock2");
	}

	/// <summary>
	/// Car 3 takes 1000, leaving 200. Back on car 2, 200 is under its 500, so nothing is bought and
	/// lowbalane shows.
	/// </summary>
	[Fact]
	public void Buycar_TooFewCoinsBuyNothing ()
	{
		PlayerPrefs.SetInt ("TotalCash", 1200);
		string output = Play ("Right", "Right", "Buycar", "Left", "Buycar", "show");
		Assert.Equal ("TotalCash=200 c3=1 car1=1", All (output, "prefs: ")[0]);
		Shows (All (output, "active: ")[0], "lowbalane lock2", "select");
	}

	[Fact]
	public void GoAndBackLeaveTheCarScreen ()
	{
		string output = Play ("go", "show", "load CarSelection", "back", "show");
		Assert.Equal (new[] { "Level Selection", "Main Menue" }, All (output, "scene: "));
		Assert.Contains ("ad: ShowBackPressAds LevelSelectionBack", output);
	}

	/// <summary>
	/// lvl=1 completes level 1 only. level 3 checks lvl2, finds 0 and stays, while level 2 checks
	/// lvl and loads gameplay.
	/// </summary>
	[Fact]
	public void ALevelOpensOnceThePreviousIsComplete ()
	{
		PlayerPrefs.SetInt ("lvl", 1);
		string output = Play ("go", "level 3", "show", "level 2", "show");
		Assert.Equal (new[] { "Level Selection", "gameplay" }, All (output, "scene: "));
		Assert.Equal (2, Level_Selection.lvlno);
	}

	/// <summary>
	/// With no prefs, level 2 reads lvl as 0 and stays; level 1 needs no key.
	/// </summary>
	[Fact]
	public void Level_OneIsAlwaysOpenAndALockedOneDoesNothing ()
	{
		string output = Play ("go", "level 2", "show", "level 1", "show");
		Assert.Equal (new[] { "Level Selection", "gameplay" }, All (output, "scene: "));
		Assert.Equal (1, Level_Selection.lvlno);
	}

	/// <summary>
	/// The steering flags start opposite to what the level leaves, so the asserts show that the
	/// level set them.
	/// </summary>
	[Fact]
	public void TheChosenCarStartsTheLevel ()
	{
		PlayerPrefs.SetInt ("lvl2", 1);
		RCC_Settings.Instance.useAccelerometerForSteering = true;
		RCC_Settings.Instance.useSteeringWheelForSteering = false;
		string output = Play ("Right", "go", "level 3", "show");
		Shows (All (output, "active: ")[0], "player2 lvl3", "player1 player3 player4 lvl1");
		Assert.Equal ("799 19.85 978.24 heading 180 kinematic False body RGBA(1, 1, 1, 1)", All (output, "car: ")[0]);
		Assert.False (RCC_Settings.Instance.useAccelerometerForSteering);
		Assert.True (RCC_Settings.Instance.useSteeringWheelForSteering);
		Assert.Equal (2, Count (output, "ad: HideAdmobLargeBannerAtBottomRight"));		// the car screen, then the level
	}

	/// <summary>
	/// The 20 extra frames check that the win comes once: 500 becomes 675, a single 175, and one
	/// complete ad is printed.
	/// </summary>
	[Fact]
	public void ParkingInAllFourSpotsWinsOnce ()
	{
		PlayerPrefs.SetInt ("TotalCash", 500);
		string output = Play (WinLevel1.Concat (new[] { "frames 20", "show" }).ToArray ());
		Shows (All (output, "active: ")[0], "lvlcomplete", "rcc_canvas");
		Assert.Equal ("0.001", All (output, "time: ")[0]);
		Assert.Equal ("TotalCash=675 car1=1 lvl=1", All (output, "prefs: ")[0]);
		Assert.Equal (1, Count (output, "ad: ShowLevelPauseCompleteQuitAds levelcomplete"));
	}

	/// <summary>
	/// After the frames with all four spots taken, the meter is below 0.93; after leaving parking2
	/// and more frames, it is higher.
	/// </summary>
	[Fact]
	public void Meter_RefillsWhenASpotIsLeft ()
	{
		string output = Play (WinLevel1.Take (6).Concat (new[] { "frames 9", "show", "exit parking2", "frames 9", "show" }).ToArray ());
		float[] fills = All (output, "fill Health: ").Select (float.Parse).ToArray ();
		Assert.True (fills[0] < 0.93f && fills[1] > fills[0], string.Join (" ", fills));
	}

	/// <summary>
	/// hit tree changes nothing, since tree is Untagged; hit traffic, tagged Vehicle, leaves the
	/// car kinematic with a black body.
	/// </summary>
	[Fact]
	public void ACrashFailsTheLevelButAnUntaggedHitDoesNot ()
	{
		string output = Play ("go", "level 1", "hit tree", "show", "hit traffic", "frames 3", "show");
		string[] cars = All (output, "car: "), active = All (output, "active: ");
		Assert.EndsWith ("kinematic False body RGBA(1, 1, 1, 1)", cars[0]);
		Shows (active[0], "rcc_canvas", "fail");
		Assert.EndsWith ("kinematic True body RGBA(0, 0, 0, 1)", cars[1]);
		Shows (active[1], "fail", "rcc_canvas");
		Assert.Equal (1, Count (output, "ad: ShowLevelPauseCompleteQuitAds levelFailed"));
	}

	/// <summary>
	/// After the first enter hides checkpoint1, Find no longer sees it, so the second enter prints
	/// no car or no object and the count stays at 1.
	/// </summary>
	[Fact]
	public void ACheckpointCountsOnceAndHides ()
	{
		string output = Play ("go", "level 1", "enter checkpoint1", "enter checkpoint1", "show");
		Assert.Equal (1, LevelsCheckPoints.counter);
		Shows (All (output, "active: ")[0], "checkpoint2", "checkpoint1");
	}

	/// <summary>
	/// Three presses go to cam2, then cam3, then back to cam1.
	/// </summary>
	[Fact]
	public void CamerachangeCyclesTheCameras ()
	{
		string output = Play ("go", "level 1", "camerachange", "show", "camerachange", "show", "camerachange", "show");
		string[] active = All (output, "active: ");
		Shows (active[0], "cam2", "cam1 cam3");
		Shows (active[1], "cam3", "cam1 cam2");
		Shows (active[2], "cam1", "cam2 cam3");
	}

	[Fact]
	public void PausedAndResumed ()
	{
		string output = Play ("go", "level 1", "paused", "show", "resumed", "show");
		string[] active = All (output, "active: ");
		Assert.Equal (new[] { "0.0001", "1" }, All (output, "time: "));
		Shows (active[0], "pause", "rcc_canvas");
		Shows (active[1], "rcc_canvas", "pause");
		Assert.Contains ("ad: ShowLevelPauseCompleteQuitAds Pause", output);
	}

	/// <summary>
	/// restart reloads gameplay, Next goes to the car screen and home goes to the menu; lvlno ends
	/// at 0.
	/// </summary>
	[Fact]
	public void RestartNextAndHomeLeaveTheLevel ()
	{
		string output = Play ("go", "level 1", "paused", "restart", "show", "Next", "show", "load gameplay", "paused", "home", "show");
		Assert.Equal (new[] { "gameplay", "CarSelection", "Main Menue" }, All (output, "scene: "));
		Assert.Equal (new[] { "1", "1", "1" }, All (output, "time: "));		// home leaves the pause at normal speed too
		Shows (All (output, "active: ")[0], "rcc_canvas", "pause");
		Assert.Equal (0, Level_Selection.lvlno);
	}

	[Fact]
	public void RateOpensTheStorePage ()
	{
		Assert.Contains ("open: https://play.google.com/store/apps/details?id=", Play ("go", "level 1", "rate"));
	}
}
