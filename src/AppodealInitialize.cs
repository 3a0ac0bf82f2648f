/*
 * Keeps one persistent instance that loads an interstitial ad on Start and exposes a static Show.
 * After a shown ad, the ad is replaced after a 15-second delay; an ad that has not loaded is
 * discarded and requested again at once.
 */
using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api ;

public class AppodealInitialize : MonoBehaviour {
	public static AppodealInitialize instance = null;
	static InterstitialAd interstitial;

	void Start() 
	{ 
		RequestInterstitial();
		
	}

	void Awake() 
	{

		if (instance) 
		{ 
			DestroyImmediate (gameObject); 
		} 	
		else 
		{ 
			DontDestroyOnLoad (gameObject); 
			instance = this; 


		} 
	} 

	public static void Show() 
	{
		if (interstitial.IsLoaded()) {
			  interstitial.Show(); 	
			  // The delayed reload runs as a coroutine on the GoogleAnalytics instance, because
			  // Show is static and has no MonoBehaviour of its own to host it.
			  GoogleAnalytics.instance.StartCoroutine(RequestDelayed());

		} else {
			interstitial.Destroy();
			RequestInterstitial();
		}

	} 
	private static IEnumerator RequestDelayed()
	{
		yield return new WaitForSeconds(15);
		interstitial.Destroy();
		RequestInterstitial();

	}

	private static void RequestInterstitial()
	{
		string adUnitId = "YOUR_AD_UNIT_ID";
		interstitial = new InterstitialAd(adUnitId);
		AdRequest request = new AdRequest.Builder().Build();
		interstitial.LoadAd(request);

	}
		




}
