// A stand-in for the app store: nothing is paid unless a test sets paid; it remembers what was paid.
using System;
using System.Collections.Generic;

public static class AppStore
{
	public static bool paid;

	static List<string> purchases = new List<string>();

	public static void Buy(string productId, Action<bool> done)
	{
		if(paid)
			purchases.Add(productId);
		done(paid);
	}

	public static void Restore(Action<string[]> done)
	{
		done(purchases.ToArray());
	}
}
