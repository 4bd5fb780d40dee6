// Stand-in for the ad service (Google Mobile Ads), which is not rebuilt here: it shows no ad; it logs
// each interstitial asked for and counts it where the host and the tests can read it.
using UnityEngine;

public class GoogleMobileAdsScript {
	public static int interstitialsShown;

	public void ShowInterstitial(){
		interstitialsShown++;
		Debug.Log ("Interstitial ad shown");
	}
}
