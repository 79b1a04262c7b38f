/*
 * A catalogue maps shop ids to rewards, a wallet keeps a count per reward item, and a store
 * service buys or restores through AppStore and pays rewards into the wallet. Context holds the
 * one catalogue and platform setting, and the wallet reports each change to one callback.
 */
using System;
using System.Collections.Generic;

namespace PriveLio
{
	public static class Context
	{
		public static UncleBill UncleBill = new UncleBill();
		public static PlatformContext BMPlatform = new PlatformContext();
	}

	public class PlatformContext
	{
		public enum StoreType
		{
			GooglePlay,
			AppleStore
		}

		public StoreType storeType;
	}

	public class Reward
	{
		public string itemId;
		public int count;
	}

	public class ShopItem
	{
		public string id;
		public Reward[] rewards;
	}

	public class UncleBill
	{
		/// <summary>
		/// Shop id and reward are separate: bunnycoin190 pays 10 bunnycoin, while bunnycoin390 pays
		/// 390.
		/// </summary>
		ShopItem[] catalogue =
		{
			Item("adfree", "adfree", 1),
			Item("bunnycoin190", "bunnycoin", 10),
			Item("bunnycoin35", "bunnycoin", 35),
			Item("bunnycoin390", "bunnycoin", 390),
			Item("bunnycoin810", "bunnycoin", 810),
			Item("bunnycoin1800", "bunnycoin", 1800),
		};

		static ShopItem Item(string id, string itemId, int count)
		{
			return new ShopItem { id = id, rewards = new Reward[] { new Reward { itemId = itemId, count = count } } };
		}

		public ShopItem GetShopItemByID(string id)
		{
			// An id missing from the catalogue gives null.
			return Array.Find(catalogue, item => item.id == id);
		}
	}

	public class InventoryItem
	{
		public string id;
		public int count;
	}

	public static class Wallet
	{
		static Dictionary<string, InventoryItem> items = new Dictionary<string, InventoryItem>();

		public static Action<InventoryItem, int> itemChangedCallback;

		public static int GetItemCount(string id)
		{
			InventoryItem item;
			return items.TryGetValue(id, out item) ? item.count : 0;
		}

		public static void AddItem(string id, int count)
		{
			InventoryItem item;
			// The first add creates the entry; a negative count subtracts, and a total can go
			// below zero.
			if(false == items.TryGetValue(id, out item))
				items[id] = item = new InventoryItem { id = id };

			item.count += count;
			// Only one listener is held; it gets the item and its new total after every add.
			if(null != itemChangedCallback)
				itemChangedCallback(item, item.count);
		}
	}

	public static class StoreService
	{
		public static void ProcessBuyItem(ShopItem item, Action<bool> callback)
		{
			AppStore.Buy(item.id, delegate(bool success)
			{
				if(success)
					GiveRewards(item);
				// Runs after the rewards are given, so the callback sees the updated wallet.
				callback(success);
			});
		}

		// Gives back each paid item whose reward the wallet lacks.
		public static void ProcessRestoreAllPurchases(Action<bool> callback)
		{
			AppStore.Restore(delegate(string[] ids)
			{
				foreach(string id in ids)
				{
					ShopItem item = Context.UncleBill.GetShopItemByID(id);
					// Only the first reward is checked, and only for zero, so an id listed twice
					// pays once.
					if(0 == Wallet.GetItemCount(item.rewards[0].itemId))
						GiveRewards(item);
				}
				// Reports true whatever was given.
				callback(true);
			});
		}

		public static void GiveRewards(ShopItem item)
		{
			foreach(Reward reward in item.rewards)
				Wallet.AddItem(reward.itemId, reward.count);
		}
	}
}
