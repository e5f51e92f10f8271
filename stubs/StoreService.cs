// Plain stand-in for the app store: nothing can be paid for here, so every purchase fails.
using System.Collections.Generic;
using UnityEngine;

public static class StoreService {
	private static HashSet<string> owned = new HashSet<string>();

	/// <summary>Always fails: the stand-in store takes no payment.</summary>
	public static bool Purchase(string productId) {
		Debug.Log("StoreService: purchase of " + productId + " not paid");
		return false;
	}

	/// <summary>Restores only what is already owned; returns those products.</summary>
	public static string[] Restore() {
		string[] products = new string[owned.Count];
		owned.CopyTo(products);
		Debug.Log("StoreService: restored " + products.Length + " product(s)");
		return products;
	}

	public static bool IsOwned(string productId) {
		return owned.Contains(productId);
	}

	/// <summary>For tests only.</summary>
	public static void SetOwnedForTest(string productId, bool isOwned) {
		if (isOwned) owned.Add(productId); else owned.Remove(productId);
	}
}
