// Stand-in for the ad and billing SDK: no ad network and no store here. Ads print that they would show; a purchase is refused (unpaid) and no rewarded video is ready, unless a test's own call sets otherwise.
using System;
using UnityEngine;

public class AdSDKHelper
{
	public enum MarketType
	{
		GooglePlay,
	}

	public static readonly AdSDKHelper Instance = new AdSDKHelper ();
	// Set only by a test.
	public bool paying, videoReady, videoCompletes;

	public void initIAP (MarketType market, string[] skus)
	{
		Debug.Log ("billing for " + market + ": " + string.Join (", ", skus));
	}

	public void showAdmobBanner ()
	{
		Debug.Log ("ad: AdMob banner");
	}

	public void showApplovinInterstitials ()
	{
		Debug.Log ("ad: AppLovin interstitial");
	}

	public void showChartboostInterstitials ()
	{
		Debug.Log ("ad: Chartboost interstitial");
	}

	public bool hasChartboostVideo ()
	{
		return videoReady;
	}

	public void showChartboostVideo (Action<bool> onFinished)
	{
		onFinished (videoCompletes);
	}

	public void purchaseProduct (string sku, Action<string> onSuccess, Action<string> onFail)
	{
		if (paying) {
			onSuccess (sku);
		} else {
			onFail ("unpaid: " + sku);
		}
	}
}
