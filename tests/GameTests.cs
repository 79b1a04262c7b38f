/*
 * Runs the built scene under xUnit with console output captured in a log that assertions search.
 * Wallet, AppStore, the ad flag and the platform setting are static and outlive each test, so the
 * tests run one at a time and each one sets the values it reads.
 */
using System;
using System.IO;
using PriveLio;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	StringWriter log = new StringWriter();

	Scene scene;

	/// <summary>
	/// xUnit makes a new instance per test, so each test gets a fresh scene, and output is
	/// redirected before Build runs.
	/// </summary>
	public GameTests()
	{
		Console.SetOut(log);
		Console.SetError(log);
		scene = Program.Build();
	}

	T Popup<T>(string name)
	{
		return scene.transform.Find(name).GetComponent<T>();
	}

	/// <summary>
	/// Has a matching name but the wrong item type; Change is expected to refuse it.
	/// </summary>
	class OtherItem : ThemeItem
	{
	}

	[Fact]
	public void ThemeChangeSetsBothColoursOnlyFromItsOwnItem()
	{
		GameObject button = new GameObject("button");
		tk2dUIColorUpDown colors = button.AddComponent<tk2dUIColorUpDown>();
		BMThemeColorUpDown theme = button.AddComponent<BMThemeColorUpDown>();
		Color up = new Color { r = 1f }, down = new Color { g = 1f };
		theme.ThemeItems = new ThemeItem[] { new OtherItem { name = "other" }, new ThemeItemColorUpDown { name = "red", color = up, downColor = down } };

		Assert.False(theme.Change("other") || theme.Change("none"));
		Assert.Equal(default(Color), colors.UpColor);
		Assert.True(theme.Change("red"));
		Assert.Equal(up, colors.UpColor);
		Assert.Equal(down, colors.downColor);
	}

	object[] Open(bool baby, bool wolf)
	{
		Data.Level level = new Data.Level();
		level.clearCondition.isGetBaby = baby;
		level.clearCondition.isKillWolf = wolf;
		// A one-element array lets the callback hand back the result; it stays null until the
		// popup closes.
		object[] result = { null };
		Scene.OpenPopup("FailPopup", level, value => result[0] = value);
		return result;
	}

	[Fact]
	public void FailPopupShowsTheMissedRescueAndRetryHandsTrueAfterTheInnerAd()
	{
		FailPopupHandler fail = Popup<FailPopupHandler>("FailPopup");
		MyAdvertisementManager.mediaFlag = 1;
		object[] result = Open(true, true);
		Assert.True(fail.baby.activeSelf && !fail.wolf.activeSelf && !fail.carrots.activeSelf);
		Assert.Equal("bg_cha-fail", fail.bg_in.spriteName);
		Assert.Equal("失败", Program.Text(fail, "Form/bg/title-bg/level"));

		fail.SendMessage("OnClickRetry");
		// Reset right after the click and before any assert can fail, so later tests see 0.
		MyAdvertisementManager.mediaFlag = 0;
		Assert.Equal(true, result[0]);
		Assert.False(Scene.IsPopupOpen("FailPopup"));
		// (?s) lets .* cross line ends; the three lines must appear in this order.
		Assert.Matches("(?s)sound popup_in.*inner ad 5.*sound popup_out", log.ToString());
	}

	[Fact]
	public void FailPopupReopensWithOnlyTheNewLevelsViewAndCloseOrEscapeHandFalse()
	{
		FailPopupHandler fail = Popup<FailPopupHandler>("FailPopup");
		object[] result = Open(false, true);
		Assert.True(fail.wolf.activeSelf && !fail.baby.activeSelf && !fail.carrots.activeSelf);
		Assert.Equal("bg_popup_boss-out", fail.bg.spriteName);
		fail.SendMessage("OnClickClose");
		Assert.Equal(false, result[0]);

		result = Open(false, false);
		Assert.True(fail.carrots.activeSelf && !fail.wolf.activeSelf && !fail.baby.activeSelf);
		fail.SendMessage("OnEscape");
		Assert.Equal(false, result[0]);
		fail.SendMessage("OnClickRetry");
		// With mediaFlag at 0, the retry logs no inner ad.
		Assert.DoesNotContain("inner ad", log.ToString());
	}

	[Fact]
	public void StoreShowsTheWalletsCoinsWhileOpenAndGivesThemForTheVideoOrFromBilling()
	{
		StorePopupHandler store = Popup<StorePopupHandler>("StorePopup");
		// Sets the total to exactly 12345 whatever earlier tests left, for example adding 11945 to
		// 400.
		Wallet.AddItem("bunnycoin", 12345 - Wallet.GetItemCount("bunnycoin"));
		Scene.OpenPopup("StorePopup", null, null);
		Assert.Equal("12,345", store.coincount.text);
		Assert.Equal("商店", Program.Text(store, "Form/bg/title-bg/text"));
		Assert.All(store.storeItems, item => Assert.True(item.originCount.activeSelf && !item.firstPurchase.activeSelf));
		Assert.False(store.restoreButton.activeSelf);

		// 12345 - 12345 = 0; the open store's text follows the wallet.
		Wallet.AddItem("bunnycoin", -12345);
		Assert.Equal("0", store.coincount.text);
		store.SendMessage("OnClickCoin", store.storeItems[0].transform.Find("buy").GetComponent<tk2dUIItem>());
		// storeItems[0] is hotItem, sold as bunnycoin190, which pays 10: 0 + 10 = 10.
		Assert.Equal("10", store.coincount.text);
		store.SendMessage("OnClickCoin", store.storeItems[3].transform.Find("buy").GetComponent<tk2dUIItem>());
		Assert.Contains("MioBillingManager.payNew(bunnycoin390)", log.ToString());
		Assert.Equal(10, Wallet.GetItemCount("bunnycoin"));
		// Stands in for billing's answer, since the pay request was only logged: 10 + 390 = 400.
		AdManager._Instance.SendMessage("OnPurchaseProtucts", "bunnycoin390");
		Assert.Equal("400", store.coincount.text);

		store.SendMessage("OnClickClose");
		Assert.False(Scene.IsPopupOpen("StorePopup"));
		Wallet.AddItem("bunnycoin", 1);
		// The wallet now holds 401, but the closed store no longer updates its text.
		Assert.Equal("400", store.coincount.text);
	}

	[Fact]
	public void RemoveAdsIsGivenOnlyWhenPaidAndOnceAndRestoreGivesItBack()
	{
		// Rebuilt while AppleStore is set; it is reset at once so later builds get GooglePlay
		// again.
		Context.BMPlatform.storeType = PlatformContext.StoreType.AppleStore;
		scene = Program.Build();
		Context.BMPlatform.storeType = PlatformContext.StoreType.GooglePlay;
		StorePopupHandler store = Popup<StorePopupHandler>("StorePopup");
		Wallet.AddItem("adfree", -Wallet.GetItemCount("adfree"));
		Scene.OpenPopup("StorePopup", null, null);
		Assert.True(store.restoreButton.activeSelf);

		store.SendMessage("OnClickRemoveads");
		Assert.Equal(0, Wallet.GetItemCount("adfree"));
		Assert.True(store.removeads.activeSelf);
		AppStore.paid = true;
		store.SendMessage("OnClickRemoveads");
		store.SendMessage("OnClickRemoveads");
		AppStore.paid = false;
		// Two paid clicks still leave exactly one adfree.
		Assert.Equal(1, Wallet.GetItemCount("adfree"));
		Assert.True(store.removeadsdisable.activeSelf && !store.removeads.activeSelf);
		Assert.DoesNotContain("purchase error", log.ToString());

		Wallet.AddItem("adfree", -1);
		// The wallet is back at 0 and AppStore still lists the paid adfree, so restore pays it
		// again.
		store.SendMessage("OnClickRestore");
		Assert.Equal(1, Wallet.GetItemCount("adfree"));
		Assert.False(Popup<Transform>("Loading").gameObject.activeSelf);
		store.SendMessage("OnEscape");
		Assert.False(Scene.IsPopupOpen("StorePopup"));
	}
}
