// Stand-in for NGUI's widgets and layout (UIWidget, UILabel, UISprite, UITexture, UIGrid, UIPanel, UIScrollView,
// NGUITools.AddChild), not the real plug-in: they hold what the game sets; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;

	public float alpha
	{
		get { return color.a; }
		set { color = new Color(color.r, color.g, color.b, value); }
	}
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName = "";
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

/// <summary>Lays its active children out in a row, cellWidth apart, in child order.</summary>
public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;

	public void Reposition()
	{
		int i = 0;
		foreach (Transform child in transform)
		{
			if (!child.gameObject.activeSelf) continue;
			child.localPosition = new Vector3(i * cellWidth, 0, child.localPosition.z);
			i++;
		}
	}
}

public class UIPanel : MonoBehaviour
{
	public Vector2 clipOffset;
}

/// <summary>Its notifications are raised by whoever drags it (the example calls them); its panel is the
/// UIPanel on the same object (the scene adds one, as NGUI requires).</summary>
public class UIScrollView : MonoBehaviour
{
	public delegate void OnDragNotification();

	public OnDragNotification onDragStarted;
	public OnDragNotification onStoppedMoving;

	public UIPanel panel { get { return GetComponent<UIPanel>(); } }
}

public static class NGUITools
{
	/// <summary>A copy of prefab under parent at local zero, no rotation, scale one (as NGUI does).</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab);
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		return go;
	}
}
