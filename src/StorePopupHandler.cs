/*
 * Drives the store popup. OnEnterPopup plays a sound, subscribes to wallet item changes, refreshes
 * every StoreItem, rewrites titles and prices, and may show an inner ad; OnLeavePopup removes that
 * subscription. DoDataExchange and OnChangedItem keep the ad-free buttons and the coin label
 * matching the Wallet. Restore and remove-ads requests lock the scene under Loading until the
 * StoreService callback unlocks it.
 */
using UnityEngine;
using PriveLio;

public class StorePopupHandler : MonoBehaviour, IPopupWnd, IHandlerBase
{
	[SerializeField]
	tk2dCamera			cam;
	
	[SerializeField]
	GameObject			curtain;

	public GameObject removeads;
	public GameObject removeadsdisable;
	
	public StoreItem[] storeItems;

	public GameObject restoreButton;

	public TMPro.TextMeshPro coincount;

	int itemCount;

	void Start()
	{
		// The restore button is visible only when the platform store type is AppleStore.
		UpdateRestoreUIWithStore(Context.BMPlatform.storeType);
    }

	public void DoDataExchange()
	{
		// A positive adfree count means ads are already removed, so the disabled variant is shown
		// instead of the buy button.
		if( Wallet.GetItemCount("adfree") > 0)
		{
			removeads.SetActive(false);
			removeadsdisable.SetActive(true);
		}
		else
		{
			removeads.SetActive(true);
			removeadsdisable.SetActive(false);
		}

		SetText();

	}
	
	public void OnEnterPopup(object param)
	{
		BMSoundHelper.Play("popup_in");
        // This is unsubscribed in OnLeavePopup, so wallet changes update the coin label only while
        // the popup is open.
        Wallet.itemChangedCallback += OnChangedItem;
       	SetForm();

        OnChinesizationStore();

        Debug.Log("dbg--广告商店界面--StorePopHandler--OnEnterPopup");
        //如果媒体号标识有值
        if (MyAdvertisementManager.OnGetMediaFlag() != 0)
        {
            MyAdvertisementManager.OnShowInnerAds(5);
        }
	}

	public void OnLeavePopup()
	{
		BMSoundHelper.Play("popup_out");
		Wallet.itemChangedCallback -= OnChangedItem;
	}


	void SetForm()
	{
		for(int i = 0, e = storeItems.Length; i < e; ++i )
		{
			storeItems[i].SetForm();
		}
	}
	
	void OnClickRestore()
	{
		BMSoundHelper.Play("common_button");
		Scene.Lock("Loading");

		StoreService.ProcessRestoreAllPurchases(delegate(bool success)
		{
			Scene.Unlock();
		});	
	}

	void OnClickRemoveads()
	{
        Debug.Log("dbg--StorePopupHandler--OnClickRemoveads");
		BMSoundHelper.Play("common_button");
		
		// When already ad-free, this returns before any lock or purchase starts.
		if( Wallet.GetItemCount("adfree") > 0)
			return;
		
		ShopItem item = Context.UncleBill.GetShopItemByID("adfree");
		
		// The balance is taken before buying so the assertion can check the reward was added once.
		// For example, 0 before with a reward count of 1 expects 1 after.
		itemCount = Wallet.GetItemCount(item.rewards[0].itemId);
		
		Scene.Lock("Loading");
		StoreService.ProcessBuyItem(item, delegate(bool success)
		{
			// Runs on success and failure alike, so the Loading lock is released whenever the
			// callback fires.
			Scene.Unlock();
			
			if( success )
			{
				removeads.SetActive(false);
				removeadsdisable.SetActive(true);
				
				Diagnostics.Debugger.Assert( Wallet.GetItemCount(item.rewards[0].itemId) == itemCount + item.rewards[0].count,
					string.Format("{0} purchase error", name));
			}
		});
	}
	
	void OnClickCoin(tk2dUIItem item)
	{		
		BMSoundHelper.Play("common_button");
				
		// The clicked button's parent must hold a StoreItem, which does the actual buying.
		item.transform.parent.GetComponent<StoreItem>().OnClickCoin();		
	}
	
    void OnClickClose()
	{
		BMSoundHelper.Play("common_button");
		Scene.ClosePopup("StorePopup", null);
	}

	void OnChangedItem(InventoryItem item, int count)
	{
		SetText();
	}

	void SetText()
	{
		int coin = Wallet.GetItemCount("bunnycoin");

		// The "#,###" pattern renders 0 as an empty string, hence the separate "0". 12345 becomes
		// 12,345 with a comma group separator.
		coincount.text = coin != 0 ? string.Format("{0:#,###}", coin) : "0";	
	}
	
	void OnEscape()
	{
		Scene.ClosePopup("StorePopup", null);
	}

	void UpdateRestoreUIWithStore(PlatformContext.StoreType type)
	{
        restoreButton.SetActive(type == PlatformContext.StoreType.AppleStore);
    }

    private void OnChinesizationStore()
    {
        transform.Find("Form/bg/title-bg/text").GetComponent<TMPro.TextMeshPro>().text = "商店";

        // Prices go to children by position: indexes 0 to 2 get labels and index 3 is hidden.
        // Reordering the children of Contents changes which item each text lands on.
        Transform trans = transform.Find("Form/ScrollAreaYAxis/Contents");

        Debug.Log("dbg--显示商店界面==" + trans.childCount);

        trans.GetChild(0).Find("buy/text").GetComponent<TMPro.TextMeshPro>().text = "6 元";
        trans.GetChild(1).Find("buy/text").GetComponent<TMPro.TextMeshPro>().text = "30 元";
        trans.GetChild(2).Find("buy/text").GetComponent<TMPro.TextMeshPro>().text = "58 元";

        transform.Find("Form/ScrollAreaYAxis/hotItem/FirstPurchase/Description").GetComponent<TMPro.TextMeshPro>().text = "";
        transform.Find("Form/ScrollAreaYAxis/bestItem/FirstPurchase/Description").GetComponent<TMPro.TextMeshPro>().text = "";

        transform.Find("Form/ScrollAreaYAxis/hotItem/buy/text").GetComponent<TMPro.TextMeshPro>().text = "看视频免费";
        transform.Find("Form/ScrollAreaYAxis/hotItem/Count").GetComponent<TMPro.TextMeshPro>().text = "10";
        transform.Find("Form/ScrollAreaYAxis/bestItem/buy/text").GetComponent<TMPro.TextMeshPro>().text = "128 元";

        trans.Find("coin810/FirstPurchase/Description").GetComponent<TMPro.TextMeshPro>().text = "";
        trans.Find("coin390/FirstPurchase/Description").GetComponent<TMPro.TextMeshPro>().text = "";
        trans.Find("coin35/FirstPurchase/Description").GetComponent<TMPro.TextMeshPro>().text = "";

        trans.GetChild(3).gameObject.SetActive(false);

    }

}
