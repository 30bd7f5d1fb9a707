// Plain stand-in for the Google Mobile Ads interstitial script: an interstitial is loaded, then shown once as a printed line.
using UnityEngine;

public class GoogleAdsTest : MonoBehaviour {
	bool loaded;

	public void Adstart () => System.Console.WriteLine("Google Mobile Ads started");

	public void RequestInterstitial () {
		loaded = true;
		System.Console.WriteLine("Google Mobile Ads: interstitial loaded");
	}

	public void ShowInterstitial () {
		if(loaded) System.Console.WriteLine("Google Mobile Ads: interstitial shown");
		loaded = false;
	}
}
