using System;
using UnityEngine;
using PriveLio;

// Lives on the object named "AdManager", where Java's billing sends OnPurchaseProtucts.
public class AdManager : MonoBehaviour
{
	public static AdManager _Instance;

	void Awake()
	{
		_Instance = this;
	}

	public void ShowRewardVideo(Action rewarded)
	{
		MyAdvertisementManager.OnShowRewardVideo(rewarded);
	}

	public void OnPurchaseProtuctsByID()
	{
		OnPurchaseProtucts("bunnycoin190");
	}

	public void OnPurchaseProtucts(string iap)
	{
		StoreService.GiveRewards(Context.UncleBill.GetShopItemByID(iap));
	}
}
