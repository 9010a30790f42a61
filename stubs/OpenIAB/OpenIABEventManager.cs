// Stand-in for OpenIAB's event manager (plain stand-in, service not rebuilt): the billing events as static delegate fields.
using System;
using OnePF;
using UnityEngine;

public class OpenIABEventManager : MonoBehaviour
{
	public static Action billingSupportedEvent;
	public static Action<string> billingNotSupportedEvent;
	public static Action<Inventory> queryInventorySucceededEvent;
	public static Action<string> queryInventoryFailedEvent;
	public static Action<Purchase> purchaseSucceededEvent;
	public static Action<int, string> purchaseFailedEvent;
	public static Action<Purchase> consumePurchaseSucceededEvent;
	public static Action<string> consumePurchaseFailedEvent;
}
