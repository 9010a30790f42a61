// Stand-in for 2D Toolkit (tk2dButton, tk2dSprite, tk2dClippedSprite, tk2dTextMesh, tk2dSpriteAnimator,
// tk2dCamera), not the real plug-in: they hold what the game sets (sprite names, text, clip rect);
// nothing is drawn. The button's events are public fields so the example can raise them.
using UnityEngine;

public class tk2dButton : MonoBehaviour
{
	public delegate void ButtonHandlerDelegate(tk2dButton source);

	/// <summary>Raised with the button when it is pressed and released: ButtonDownEvent(button).</summary>
	public ButtonHandlerDelegate ButtonDownEvent;
	public ButtonHandlerDelegate ButtonUpEvent;
}

public class tk2dSprite : MonoBehaviour
{
	[SerializeField] string spriteName;

	/// <summary>The name last given to SetSprite.</summary>
	public string CurrentSpriteName { get { return spriteName; } }

	public void SetSprite(string name)
	{
		spriteName = name;
	}
}

public class tk2dClippedSprite : MonoBehaviour
{
	/// <summary>The part of the sprite shown, in 0..1 of its size (e.g. width 0.25 shows a quarter).</summary>
	public Rect ClipRect = new Rect(0, 0, 1, 1);
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public void Play() { }
	public void Play(string name) { }
	public void StopAndResetFrame() { }
}

[System.Serializable]
public class tk2dCameraSettings
{
	public float orthographicSize = 5f;
}

public class tk2dCamera : MonoBehaviour
{
	public tk2dCameraSettings CameraSettings = new tk2dCameraSettings();
}
