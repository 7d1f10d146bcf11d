// Stand-in for the ad plug-in: each call prints one line to standard output and shows no ad.
using System;

public enum AdsTypeAndDefaultSetting { LevelSelectionBack, levelcomplete, levelFailed, Pause }

public class AdsManager
{
	public static AdsManager Instance { get; } = new AdsManager ();

	public void HideAdmobLargeBannerAtBottomLeft () { Console.WriteLine ("ad: HideAdmobLargeBannerAtBottomLeft"); }
	public void HideAdmobLargeBannerAtBottomRight () { Console.WriteLine ("ad: HideAdmobLargeBannerAtBottomRight"); }
	public void ShowAdmobLargeBannerAtBottomLeft () { Console.WriteLine ("ad: ShowAdmobLargeBannerAtBottomLeft"); }
	public void ShowLevelPauseCompleteQuitAds (AdsTypeAndDefaultSetting type) { Console.WriteLine ("ad: ShowLevelPauseCompleteQuitAds " + type); }
	public void ShowBackPressAds (AdsTypeAndDefaultSetting type) { Console.WriteLine ("ad: ShowBackPressAds " + type); }
}

namespace AdsforUnityNamespace
{
	// Only gameplay.cs's using names this namespace; a namespace exists in C# only with a type in it.
	internal static class Namespace { }
}
