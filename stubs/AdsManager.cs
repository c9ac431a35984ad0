// Stand-in for the ad service: the seven calls that Gamemanager makes, each printing one line naming
// what it would show or hide, nothing else.
using System;

public class AdsManager {
	public static readonly AdsManager Instance = new AdsManager();

	static void Say(string what) => Console.WriteLine("Ads: " + what);

	public void HideCustomBanner() => Say("hide custom banner");
	public void ShowBanner() => Say("show banner");
	public void HideBanner() => Say("hide banner");
	public void showNativeAds() => Say("show native ad");
	public void hideNativeAd() => Say("hide native ad");
	public void showUnityHeyzapp() => Say("show interstitial (Unity first)");
	public void showHeyzappUnity() => Say("show interstitial (Heyzap first)");
}
