// Stand-in for the EasyMobile app-store plug-in. It answers unpaid: Init succeeds, no product is owned,
// Purchase fails and RestorePurchases completes with nothing restored. Only a test's own call to
// SellForTest(true) makes it sell, so that the completed-purchase path can be tried; SellForTest(false)
// stops that and forgets what was sold.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Purchasing;

namespace EasyMobile
{
	public class IAPProduct
	{
		public string Name { get; internal set; }
		public string Price { get; internal set; }
	}

	public static class RuntimeManager
	{
		static bool initialized;
		public static bool IsInitialized() { return initialized; }
		public static void Init()
		{
			initialized = true;
			InAppPurchasing.Initialize();
		}
	}

	public static class InAppPurchasing
	{
		static bool initialized, sells;
		static List<string> owned = new List<string>();
		// The catalogue the game's store settings name.
		static IAPProduct[] products =
		{
			new IAPProduct { Name = "NoAds", Price = "0.99" },
			new IAPProduct { Name = "MoreCoins", Price = "0.19" }
		};

		public static event Action InitializeSucceeded, InitializeFailed, RestoreCompleted, RestoreFailed;
		public static event Action<IAPProduct> PurchaseCompleted, PurchaseFailed;

		internal static void Initialize()
		{
			initialized = true;
			InitializeSucceeded?.Invoke();
		}

		public static void SellForTest(bool sell)
		{
			sells = sell;
			if (!sell) owned.Clear();
		}

		public static bool IsInitialized() { return initialized; }
		public static IAPProduct[] GetAllIAPProducts() { return products; }
		public static bool IsProductOwned(string name) { return owned.Contains(name); }

		public static Product GetProduct(string name)
		{
			IAPProduct p = products.FirstOrDefault(x => x.Name == name);
			return p == null ? null : new Product { metadata = new ProductMetadata { localizedPriceString = p.Price } };
		}

		public static void Purchase(string name)
		{
			IAPProduct p = products.First(x => x.Name == name);
			if (!sells)
			{
				PurchaseFailed?.Invoke(p);
				return;
			}
			if (!owned.Contains(name)) owned.Add(name);
			PurchaseCompleted?.Invoke(p);
		}

		public static void RestorePurchases() { RestoreCompleted?.Invoke(); }
	}
}
