/*
 * Represents one purchasable store entry. SetForm caches the catalogue reward count for iap and
 * shows the count object instead of the first-purchase one. OnClickCoin pays either by reward
 * video or through Android billing.
 */
using UnityEngine;
using System;
using PriveLio;

public class StoreItem : MonoBehaviour
{
	public GameObject firstPurchase, originCount;

	public string iap;

	private string key = string.Empty;

	private int count;

    private bool didPurchase;

    public void SetForm()
    {
        this.key = "PURCHASED_" + iap;

		if(this.count == 0){
			// Loaded only while count is zero, so later calls reuse the first reward's count from
			// the first call.
			count = Context.UncleBill.GetShopItemByID(this.iap).rewards[0].count;
		}

        this.didPurchase = true;
        this.firstPurchase.SetActive(false);
		this.originCount.SetActive(true);
    }

    public void OnClickCoin()
    {
		BuyCoin();

    }


	void BuyCoin(){
        // bunnycoin190 表示短视频
        if (iap.Equals("bunnycoin190"))
        {
            AdManager._Instance.ShowRewardVideo(delegate () {
                AdManager._Instance.OnPurchaseProtuctsByID();
            });
        }
        else
        {
            Debug.Log("dbg--StoreItem--BuyCoin==" + iap);
            AndroidJavaObject m_PurchaseHelper = new AndroidJavaClass("org.roid.purchase.PurchaseHelper");
            // These name the Unity object and method given to the Java helper for the purchase
            // result, and are set before payNew starts the payment.
            m_PurchaseHelper.SetStatic("purchaseObject", "AdManager");
            m_PurchaseHelper.SetStatic("purchaseFunction", "OnPurchaseProtucts");
            AndroidJavaObject m_BillingManager = new AndroidJavaClass("org.roid.mio.billing.MioBillingManager");
            m_BillingManager.CallStatic("payNew", iap);
            
        }
    }

}
