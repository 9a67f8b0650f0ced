// Stand-in for the ad plug-in: no ads are fetched; it says when an interstitial would load.
using UnityEngine;

public class AdmobAd {
	static readonly AdmobAd instance = new AdmobAd();

	public static AdmobAd Instance() {
		return instance;
	}

	public void LoadInterstitialAd() {
		Debug.Log("Interstitial ad loaded");
	}
}
