/*
 * Wraps OpenIAB billing for the Google Play store. Start maps each Android SKU, sets the store key
 * and options, and initializes the library, whose results arrive later as OpenIABEventManager
 * events. Handlers are attached in OnEnable and detached in OnDisable, so events raised while the
 * component is disabled go unhandled. A purchase goes out through PurchaseProduct, which keeps the
 * caller's callback; the success or failure event later invokes it with a PurchaseCallBack, and
 * successful purchases are consumed at once. The other events are only logged.
 */
using UnityEngine;
using OnePF;
using System.Collections.Generic;

namespace Torronor
{
    public class PurchaseCallBack
    {
        public bool success;
    }

    public class InAppManager : Singleton<InAppManager>
    {
        private bool _isInitialized;

        /// <summary>
        /// Last callback passed to PurchaseProduct; it is never cleared, so it receives every later
        /// purchase result until another non-null callback replaces it.
        /// </summary>
        private System.Action<PurchaseCallBack> inAppCallback;

        /// <summary>
        /// Google Play key handed to OpenIAB through storeKeys for purchase verification.
        /// </summary>
        public string lincenseKey;

        public List<string> skuListAndroid;
        public List<string> skuListIOS;
        public List<string> skuListWP;

        void OnEnable()
        {
            // Listen to all events
            OpenIABEventManager.billingSupportedEvent += billingSupportedEvent;
            OpenIABEventManager.billingNotSupportedEvent += billingNotSupportedEvent;
            OpenIABEventManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
            OpenIABEventManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
            OpenIABEventManager.purchaseSucceededEvent += purchaseSucceededEvent;
            OpenIABEventManager.purchaseFailedEvent += purchaseFailedEvent;
            OpenIABEventManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
            OpenIABEventManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
        }

        void OnDisable()
        {
            // Remove all event handlers
            OpenIABEventManager.billingSupportedEvent -= billingSupportedEvent;
            OpenIABEventManager.billingNotSupportedEvent -= billingNotSupportedEvent;
            OpenIABEventManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
            OpenIABEventManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
            OpenIABEventManager.purchaseSucceededEvent -= purchaseSucceededEvent;
            OpenIABEventManager.purchaseFailedEvent -= purchaseFailedEvent;
            OpenIABEventManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
            OpenIABEventManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
        }

		private void Start () 
		{ 
			// Each SKU maps to an identical Google Play SKU before init runs; a null list throws
			// here and OpenIAB.init is never reached.
			foreach(string sku in skuListAndroid)
			{
				OpenIAB.mapSku(sku, OpenIAB_Android.STORE_GOOGLE, sku);

			}
			// Prepare to work with Product Inventory object and restore pruchases
			var options = new Options();
			options.verifyMode = OptionsVerifyMode.VERIFY_EVERYTHING;
			// Prefferred store names. If store is available it is returned through billingSupportedEvent,
			// else billingNotSupportedEvent is triggered
			options.prefferedStoreNames = new [] { OpenIAB_Android.STORE_GOOGLE };
			options.availableStoreNames = new [] { OpenIAB_Android.STORE_GOOGLE};

			options.storeKeys = new Dictionary<string, string>  { {OpenIAB_Android.STORE_GOOGLE, lincenseKey} };
			options.storeSearchStrategy =  SearchStrategy.INSTALLER_THEN_BEST_FIT;
			// Initialize OpenIAB
			OpenIAB.init(options); 
		}

        // Query inventory
        public void QueryInventory(string[] skus)
        {
            OpenIAB.queryInventory(skus);
        }

        // Purchase product
        public void PurchaseProduct(string sku, System.Action<PurchaseCallBack> callback)
        {
			// A null callback keeps whatever an earlier call stored, so that callback receives
			// this purchase's result.
			if (callback != null)
            {
				inAppCallback = callback;
			}
            

            // The result arrives later through purchaseSucceededEvent or purchaseFailedEvent;
            // string.Empty is sent as the developer payload.
            OpenIAB.purchaseProduct(sku, string.Empty);
        }

        // Consume product
        public void ConsumeProduct(Purchase purchase)
        {
            OpenIAB.consumeProduct(purchase);
        }

		public void ConsumeProduct(string sku)
		{
			// Builds a Purchase from the SKU alone, so an item can be consumed without the store's
			// Purchase object.
			OpenIAB.consumeProduct(Purchase.CreateFromSku(sku));
		}

        #region Billing events handlers

        void billingSupportedEvent()
        {
            _isInitialized = true;
            Debug.Log("billingSupportedEvent");
        }

        void billingNotSupportedEvent(string error)
        {
            Debug.Log("billingNotSupportedEvent: " + error);
        }

        void queryInventorySucceededEvent(Inventory inventory)
        {
            Debug.Log("queryInventorySucceededEvent: " + inventory);
        }

        void queryInventoryFailedEvent(string error)
        {
            Debug.Log("queryInventoryFailedEvent: " + error);
        }

        void purchaseSucceededEvent(Purchase purchase)
        {
            Debug.Log("purchaseSucceededEvent: " + purchase);
			// The caller learns of success before consumption; a later consume failure only
			// reaches consumePurchaseFailedEvent.
			if (inAppCallback != null)
            {
				PurchaseCallBack callback = new PurchaseCallBack();
				callback.success = true;

				inAppCallback(callback);
            }
            // Consuming every successful purchase treats all SKUs as consumables that can be
            // bought again.
            ConsumeProduct(purchase);
        }

        void purchaseFailedEvent(int errorCode, string errorMessage)
        {
            Debug.Log("purchaseFailedEvent: " + errorMessage);
			if (inAppCallback != null)
			{
				PurchaseCallBack callback = new PurchaseCallBack();
				callback.success = false;
				
				inAppCallback(callback);
			}
        }

        void consumePurchaseSucceededEvent(Purchase purchase)
        {
            Debug.Log("consumePurchaseSucceededEvent: " + purchase);
        }

		void consumePurchaseFailedEvent(string error)
		{
			Debug.Log("consumePurchaseFailedEvent: " + error);
		}
        #endregion
    }
}
