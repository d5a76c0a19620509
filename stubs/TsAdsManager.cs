// Stand-in for the ads manager (AdMob and Chartboost): no ad network here, so each call logs what it would show.
using UnityEngine;

public static class TsAdsManager
{
	public static void InitializeAdmobInterstitial() { Debug.Log("ads: AdMob interstitial initialised"); }
	public static void ShowAdmobInterstitial() { Debug.Log("ads: AdMob interstitial shown"); }
	public static void ShowChartboost() { Debug.Log("ads: Chartboost shown"); }
}
