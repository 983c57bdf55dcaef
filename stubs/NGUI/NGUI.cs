// Stand-in for the NGUI user interface library: widgets, labels, sprites, atlas, fonts, buttons and
// the touch camera, with only the members the game's scripts call. Art is missing: every sprite is
// a blank placeholder of one size. The host presses, drags and clicks objects through UICamera.
// Not NGUI's code.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }
	public Color color = Color.white;
	public int depth;
	public Pivot pivot = Pivot.Center;
	public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline }
	public string text = string.Empty;
	public UIFont font;
	public Effect effectStyle;
	public Color effectColor;
	public int lineWidth;
}

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName;
}

public class UIFont : MonoBehaviour { }

public class UIAtlas : MonoBehaviour
{
	public class Sprite
	{
		public string name;
		public Rect outer = new Rect(0, 0, 64, 64);
	}

	public Sprite GetSprite(string name) { return new Sprite { name = name }; }
}

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
}

/// <summary>A click sends functionName to target, with the button's object.</summary>
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		(target != null ? target : gameObject).SendMessage(functionName, gameObject);
	}
}

public class UIDraggableCamera : MonoBehaviour
{
	public Vector2 currentMomentum;
	public Vector2 scale = new Vector2(1, 0);
}

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public Vector2 pos;
	}

	public static MouseOrTouch currentTouch = new MouseOrTouch();

	/// <summary>The layers whose objects this camera sends touches to.</summary>
	public int eventReceiverMask = -1;

	/// <summary>A touch reaches an object on a layer of an active camera's event mask; a disabled button takes none.</summary>
	public static bool Takes(GameObject target)
	{
		UIButton button = target.GetComponent<UIButton>();
		if (button != null && !button.isEnabled) return false;
		foreach (UICamera camera in FindObjectsOfType(typeof(UICamera)))
			if ((camera.eventReceiverMask & (1 << target.layer)) != 0) return true;
		return false;
	}

	public static void Press(GameObject target, bool isPressed, Vector2 pos)
	{
		currentTouch.pos = pos;
		if (Takes(target)) target.SendMessage("OnPress", isPressed);
	}

	public static void Drag(GameObject target, Vector2 pos)
	{
		Vector2 delta = new Vector2(pos.x - currentTouch.pos.x, pos.y - currentTouch.pos.y);
		currentTouch.pos = pos;
		if (Takes(target)) target.SendMessage("OnDrag", delta);
	}

	public static void Click(GameObject target)
	{
		if (Takes(target)) target.SendMessage("OnClick");
	}
}
