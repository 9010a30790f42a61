// Stand-in for the OpenIAB billing plug-in (plain stand-in, service not rebuilt): every call answers unpaid.
using System.Collections.Generic;
using UnityEngine;

namespace OnePF
{
	public enum OptionsVerifyMode { VERIFY_EVERYTHING }

	public enum SearchStrategy { INSTALLER_THEN_BEST_FIT }

	public class Options
	{
		public OptionsVerifyMode verifyMode;
		public string[] prefferedStoreNames;
		public string[] availableStoreNames;
		public Dictionary<string, string> storeKeys;
		public SearchStrategy storeSearchStrategy;
	}

	public static class OpenIAB_Android
	{
		public const string STORE_GOOGLE = "com.google.play";
	}

	public class Inventory
	{
	}

	public class Purchase
	{
		public string Sku;

		public static Purchase CreateFromSku(string sku)
		{
			return new Purchase { Sku = sku };
		}

		public override string ToString()
		{
			return "Purchase " + Sku;
		}
	}

	/// <summary>
	/// Billing calls. The stand-in never bills: init reports billing not supported, purchases fail,
	/// inventory queries and consumes fail.
	/// </summary>
	public static class OpenIAB
	{
		public static void mapSku(string sku, string storeName, string storeSku)
		{
			Engine.Log("OpenIAB mapSku " + sku + " " + storeName + " " + storeSku);
		}

		public static void init(Options options)
		{
			Engine.Log("OpenIAB init");
			// The failure event is raised inside init, before it returns; OpenIAB itself reports
			// billing support later, through its event manager. The other calls below answer the
			// same way.
			OpenIABEventManager.billingNotSupportedEvent?.Invoke("unpaid: billing is a stand-in");
		}

		public static void queryInventory(string[] skus)
		{
			Engine.Log("OpenIAB queryInventory " + string.Join(",", skus));
			OpenIABEventManager.queryInventoryFailedEvent?.Invoke("unpaid: billing is a stand-in");
		}

		public static void purchaseProduct(string sku, string developerPayload)
		{
			Engine.Log("OpenIAB purchaseProduct " + sku);
			OpenIABEventManager.purchaseFailedEvent?.Invoke(6, "unpaid: billing is a stand-in");
		}

		public static void consumeProduct(Purchase purchase)
		{
			Engine.Log("OpenIAB consumeProduct " + purchase);
			OpenIABEventManager.consumePurchaseFailedEvent?.Invoke("unpaid: billing is a stand-in");
		}
	}
}
