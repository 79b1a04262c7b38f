/*
 * Builds in code the object tree that the fail and store popups need, fills their public and
 * private fields, and drives them with the messages Unity would send. Adding the Scene component
 * first makes it the scene that every Scene call uses. Start reaches the handlers only after every
 * node exists, and then both popups are hidden until they are opened. The tests reuse Build and
 * Text.
 */
using System;
using System.Reflection;
using TMPro;
using UnityEngine;

// Plays Unity's part: builds what the popups' prefabs would hold, starts it, sends the clicks.
public static class Program
{
	/// <summary>
	/// Walks the slash-separated path one name at a time, reusing a child that exists and creating
	/// one that does not, so Node(popup, "Form/bg") and Node(popup, "Form/wolf") share one Form
	/// node; returns the last node.
	/// </summary>
	static GameObject Node(GameObject parent, string path)
	{
		Transform at = parent.transform;
		foreach(string name in path.Split('/'))
		{
			Transform next = at.Find(name);
			if(null == next)
			{
				next = new GameObject(name).transform;
				next.SetParent(at);
			}
			at = next;
		}
		return at.gameObject;
	}

	/// <summary>
	/// Adds a new component of type T at the node for path, creating the path first if needed.
	/// </summary>
	static T Add<T>(GameObject parent, string path) where T : Component, new()
	{
		return Node(parent, path).AddComponent<T>();
	}

	// Unity's serialisation fills private fields too.
	static void Serialize(object target, string field, object value)
	{
		// GetField gives null for a name that is not a non-public instance field of the runtime
		// type, and SetValue then throws.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
	}

	public static Scene Build()
	{
		GameObject root = new GameObject("Scene");
		Scene scene = root.AddComponent<Scene>();

		GameObject popup = Node(root, "FailPopup");
		FailPopupHandler fail = popup.AddComponent<FailPopupHandler>();
		Serialize(fail, "cam", Add<Camera>(popup, "Camera"));
		Serialize(fail, "curtain", Node(popup, "curtain"));
		fail.bg = Add<tk2dSlicedSprite>(popup, "Form/bg");
		fail.bg_in = Add<tk2dSprite>(popup, "Form/bg/in");
		fail.wolf = Node(popup, "Form/wolf");
		fail.baby = Node(popup, "Form/baby");
		fail.carrots = Node(popup, "Form/carrots");
		fail.missionText = Add<TextMeshPro>(popup, "Form/mission");
		Add<TextMeshPro>(popup, "Form/bg/title-bg/level");
		Add<TextMeshPro>(popup, "Form/btn/Retry/text");

		popup = Node(root, "StorePopup");
		StorePopupHandler store = popup.AddComponent<StorePopupHandler>();
		Serialize(store, "cam", Add<tk2dCamera>(popup, "Camera"));
		Serialize(store, "curtain", Node(popup, "curtain"));
		Add<TextMeshPro>(popup, "Form/bg/title-bg/text");
		store.coincount = Add<TextMeshPro>(popup, "Form/coin");
		store.restoreButton = Node(popup, "Form/restore");
		GameObject scroll = Node(popup, "Form/ScrollAreaYAxis");
		// Paired by index with iaps: hotItem sells bunnycoin190 and Contents/coin390 sells
		// bunnycoin390.
		string[] entries = { "hotItem", "bestItem", "Contents/coin35", "Contents/coin390", "Contents/coin810" };
		string[] iaps = { "bunnycoin190", "bunnycoin1800", "bunnycoin35", "bunnycoin390", "bunnycoin810" };
		store.storeItems = new StoreItem[entries.Length];
		for(int i = 0; i < entries.Length; ++i)
		{
			StoreItem item = store.storeItems[i] = Add<StoreItem>(scroll, entries[i]);
			item.iap = iaps[i];
			// Creates FirstPurchase/Description with its text and keeps the FirstPurchase node
			// itself.
			item.firstPurchase = Add<TextMeshPro>(item.gameObject, "FirstPurchase/Description").transform.parent.gameObject;
			item.originCount = Add<TextMeshPro>(item.gameObject, "Count").gameObject;
			Add<tk2dUIItem>(item.gameObject, "buy");
			Add<TextMeshPro>(item.gameObject, "buy/text");
		}
		store.removeads = Node(scroll, "Contents/adfree/removeads");
		store.removeadsdisable = Node(scroll, "Contents/adfree/removeadsdisable");

		// Created inactive, so the loading screen starts hidden.
		Node(root, "Loading").SetActive(false);
		// Not under the scene root; its Awake sets AdManager._Instance.
		new GameObject("AdManager").AddComponent<AdManager>();

		foreach(Component handler in new Component[] { fail, store })
		{
			// Start is sent by hand because nothing else runs it here; deactivating afterwards
			// leaves each popup closed until Scene.OpenPopup.
			handler.SendMessage("Start");
			handler.gameObject.SetActive(false);
		}
		return scene;
	}

	public static string Text(Component popup, string path)
	{
		// A path that is not found makes Find return null, and this line then throws.
		return popup.transform.Find(path).GetComponent<TextMeshPro>().text;
	}

	public static void Main()
	{
		GameObject button = new GameObject("button");
		tk2dUIColorUpDown colors = button.AddComponent<tk2dUIColorUpDown>();
		BMThemeColorUpDown theme = button.AddComponent<BMThemeColorUpDown>();
		theme.themeItems = new ThemeItemColorUpDown[] { new ThemeItemColorUpDown { name = "night", color = new Color { b = 0.5f, a = 1f }, downColor = new Color { b = 0.25f, a = 1f } } };
		Console.WriteLine("theme night: {0}, up blue {1}, down blue {2}", theme.Change("night"), colors.UpColor.b, colors.downColor.b);

		Scene scene = Build();
		Data.Level level = new Data.Level();
		level.clearCondition.isKillWolf = true;
		Scene.OpenPopup("FailPopup", level, result => Console.WriteLine("fail popup result: " + result));
		FailPopupHandler fail = scene.transform.Find("FailPopup").GetComponent<FailPopupHandler>();
		Console.WriteLine("fail popup: {0}, wolf shown {1}, {2}", fail.bg.spriteName, fail.wolf.activeSelf, fail.missionText.text);
		fail.SendMessage("OnClickRetry");

		Scene.OpenPopup("StorePopup", null, result => Console.WriteLine("store closed"));
		StorePopupHandler store = scene.transform.Find("StorePopup").GetComponent<StorePopupHandler>();
		foreach(StoreItem item in store.storeItems)
		{
			store.SendMessage("OnClickCoin", item.transform.Find("buy").GetComponent<tk2dUIItem>());
			Console.WriteLine("{0} {1}: coins {2}", item.name, Text(item, "buy/text"), store.coincount.text);
		}
		store.SendMessage("OnClickRemoveads");
		Console.WriteLine("removeads shown {0}", store.removeads.activeSelf);
		store.SendMessage("OnEscape");
	}
}
