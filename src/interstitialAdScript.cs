/*
 * Asks AdmobAd for an interstitial ad once, when the object starts.
 */
using UnityEngine;

public class interstitialAdScript : MonoBehaviour {
	
	void  Start ()
	{
		AdmobAd.Instance().LoadInterstitialAd(true);
	}
	
	void  Update ()
	{
		
	}
	
	
}
