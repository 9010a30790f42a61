// The "MoreGame" scene: the server's other games in a grid (MoreGameManager), each a MoreGameItem with its
// name label and icon texture; `click MoreGameManager OnClickBack` goes back to moregamebackScene.
using UnityEngine;
using Torronor;

namespace Scenes
{
	public static class MoreGame
	{
		public static void Register()
		{
			Engine.RegisterScene("MoreGame", Build);
		}

		static void Build()
		{
			Services.Ensure();
			Menus.Sound();
			Menus.Confirm();
			MoreGameManager manager = Kit.Obj("MoreGameManager").AddComponent<MoreGameManager>();
			manager.grid = Kit.Obj("Grid", manager.transform).AddComponent<UIGrid>();
			manager.item = Item("MoreGameItem");
			manager.itemP = Item("MoreGameItemP");
			manager.screenType = ScreenType.LANDSCAPE;
		}

		/// <summary>
		/// A list entry prefab; a tap on a copy is `click MoreGameItemP(Clone) OnClick`.
		/// </summary>
		static MoreGameItem Item(string name)
		{
			GameObject go = Kit.Obj(name);
			MoreGameItem item = go.AddComponent<MoreGameItem>();
			item.txtName = Kit.Label("txtName", go.transform, "");
			item.image = Kit.Obj("image", go.transform).AddComponent<UITexture>();
			Engine.Prefab(go);
			return item;
		}
	}
}
