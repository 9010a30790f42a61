// Small helpers the scene builders share: objects, labels, sprites, clips and placeholders.
using UnityEngine;

namespace Scenes
{
	public static class Kit
	{
		public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0)
		{
			GameObject go = new GameObject(name);
			// The parent is set before the position, so x and y are local to the parent; with a
			// null parent the object stays at the scene root and x and y are world coordinates.
			if (parent != null) go.transform.parent = parent;
			go.transform.localPosition = new Vector3(x, y, 0);
			return go;
		}

		public static UILabel Label(string name, Transform parent, string text)
		{
			// Label, Sprite and Text each add one component to a fresh object placed at its
			// parent's origin; callers move it afterwards if needed.
			UILabel label = Obj(name, parent).AddComponent<UILabel>();
			label.text = text;
			return label;
		}

		public static UISprite Sprite(string name, Transform parent, string spriteName)
		{
			UISprite sprite = Obj(name, parent).AddComponent<UISprite>();
			sprite.spriteName = spriteName;
			return sprite;
		}

		public static tk2dTextMesh Text(string name, Transform parent, string text)
		{
			tk2dTextMesh mesh = Obj(name, parent).AddComponent<tk2dTextMesh>();
			mesh.text = text;
			return mesh;
		}

		public static BoxCollider2D Box(GameObject go, float w, float h, bool trigger)
		{
			// The box is centred on the pivot; a caller that wants it resting on its base shifts
			// the offset, as Bosses.Thing does by h / 2.
			BoxCollider2D box = go.AddComponent<BoxCollider2D>();
			box.size = new Vector2(w, h);
			box.isTrigger = trigger;
			return box;
		}

		/// <summary>
		/// A named clip placeholder: the game plays clips by name.
		/// </summary>
		public static AudioClip Clip(string name)
		{
			return new AudioClip(name);
		}
	}
}
