// A stand-in for the ad network: adverts are only logged, and a reward video counts as watched.
using System;
using UnityEngine;

public static class MyAdvertisementManager
{
	public static int mediaFlag;

	public static int OnGetMediaFlag()
	{
		return mediaFlag;
	}

	public static void OnShowInnerAds(int type)
	{
		Debug.Log("inner ad " + type);
	}

	public static void OnShowRewardVideo(Action rewarded)
	{
		Debug.Log("reward video");
		rewarded();
	}
}
