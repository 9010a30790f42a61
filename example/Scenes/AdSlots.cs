// The ItemAd slots that the menu shows: one of each DisplayTypeAd, each with the UITexture it fills.
using UnityEngine;
using Torronor;

namespace Scenes
{
	public static class AdSlots
	{
		public static void Build(Transform parent)
		{
			Slot("ItemAdSmall", parent, DisplayTypeAd.Small, 1).transform.localPosition = new Vector3(-300, -250, 0);
			Slot("ItemAdBig", parent, DisplayTypeAd.Big, 2).transform.localPosition = new Vector3(300, -250, 0);
		}

		/// <summary>
		/// An ad slot: idAd keys its saved rotation index; a tap is `click NAME OnClick`.
		/// </summary>
		public static ItemAd Slot(string name, Transform parent, DisplayTypeAd type, int idAd)
		{
			GameObject go = Kit.Obj(name, parent);
			go.AddComponent<UITexture>();
			ItemAd ad = go.AddComponent<ItemAd>();
			ad.displayType = type;
			ad.idAd = idAd;
			return ad;
		}
	}
}
