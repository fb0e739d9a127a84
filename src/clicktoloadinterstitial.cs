/*
 * Subscribes to the interstitial's OnAdOpened event at Start so a Toast appears when the ad opens;
 * clicking the collider requests the interstitial at once.
 */
using UnityEngine;

public class clicktoloadinterstitial :MonoBehaviour
{
	void Start ()
	{
		AdmobVNTIS_Interstitial obVNTIS = AdmobVNTIS_Interstitial._get ();
		if(obVNTIS!=null) {
			obVNTIS.OnAdOpened += callThisMethodWhenAdOpened;
		}
	}

	void OnMouseDown ()
	{
			AdmobVNTIS_Interstitial._showInterstitialImmediately();

	}

	void callThisMethodWhenAdOpened ()
	{
		Toast.showText ("this text show when AdOpened",Toast.LENGTH_LONG);


	}


}
