// Stand-in for the ad service's client: it shows no ad, it only prints what the game asked for.
using System;

public class AdmobAd {
	static AdmobAd instance;

	public static AdmobAd Instance() {
		return instance ?? (instance = new AdmobAd());
	}

	public void LoadInterstitialAd(bool isHidden) {
		Console.WriteLine("ad: interstitial loaded");
	}

	public void ShowInterstitialAd() {
		Console.WriteLine("ad: interstitial shown");
	}
}
