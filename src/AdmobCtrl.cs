using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;

public class AdmobCtrl : MonoBehaviour {

	public InterstitialAd interstitial;

	public static AdmobCtrl instance;

	void Awake()
	{
		
		// The last instance to wake wins; other scripts reach ShowAd through this static.
		instance = this; 
	}

	// Use this for initialization
	void Start ()
	{
		interstitial = new InterstitialAd ("YOUR_INTERSTITIAL_AD_UNIT_ID");
		AdRequest.Builder adRequestBuilder = new AdRequest.Builder ();
		AdRequest adRequest = adRequestBuilder.Build ();
		interstitial.LoadAd (adRequest);
	}
	
	public void ShowAd(){
		if (interstitial.IsLoaded()) {
			interstitial.Show();
			// An interstitial shows only once, so a new one is made and requested straight after showing.
			interstitial = new InterstitialAd ("YOUR_INTERSTITIAL_AD_UNIT_ID");
			LoadAd();
		}
		else
		{
			// Not loaded yet, so request again and a later call may find one ready.
			LoadAd ();
		}
	}

	public void LoadAd()
	{
		AdRequest.Builder adRequestBuilder = new AdRequest.Builder ();
		AdRequest adRequest = adRequestBuilder.Build ();
		interstitial.LoadAd (adRequest);
	}
	// Update is called once per frame
	void Update () {
		
	}
}
