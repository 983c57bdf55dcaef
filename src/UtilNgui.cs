/*
 * Builds NGUI widgets from code. CreateObject makes the bare child that each other call starts
 * from. CreateSprite and CreateLabel add and fill one widget, and CreateLabelSimple fills in
 * white, centered, unshadowed defaults. CreateButton joins a UIButton, a Background sprite child
 * and a UIButtonMessage.
 */
using UnityEngine;

/// <summary>
/// Builds NGUI objects from code: each call returns the new object under parent at pos.
/// </summary>
public class UtilNgui {

	public enum SPRITE_TYPE {
		SIMPLE,
		TILED,
		SLICED,
	}

	// ルートのスケール
	public static float mScale = 1.0f;

	public static GameObject CreateObject( Vector3 pos, string name, GameObject parent ) {
		GameObject obj = new GameObject( name );
		// Takes the parent's layer, so the UI camera that draws the parent also draws this object
		// and sends it touches.
		obj.layer = parent.layer;
		obj.transform.parent = parent.transform;
		obj.transform.localPosition = pos;
		// Setting parent keeps the world scale, which can leave localScale different from one, so
		// this resets it.
		obj.transform.localScale = Vector3.one;
		return obj;
	}

	public static GameObject CreateSprite( UIAtlas atlas, SPRITE_TYPE type, int depth, Vector3 pos, string name, string spriteName, GameObject parent, Color color ) {
		GameObject obj = CreateObject( pos, name, parent );
		UISprite sprite = obj.AddComponent<UISprite>();
		sprite.atlas = atlas;
		sprite.spriteName = spriteName;
		sprite.depth = depth;
		sprite.color = color;
		return obj;
	}

	public static GameObject CreateLabelSimple( UIFont font, float size, Vector3 pos, int depth, int width, string name, string text, GameObject parent ) {
		return CreateLabel( font, size, pos, depth, width, name, text, parent, Color.white, UIWidget.Pivot.Center, UILabel.Effect.None, Color.black );
	}

	public static GameObject CreateLabel( UIFont font, float size, Vector3 pos, int depth, int width, string name, string text, GameObject parent, Color color, UIWidget.Pivot pivot, UILabel.Effect effect, Color effectColor ) {
		GameObject obj = CreateObject( pos, name, parent );
		// Label size is its scale: size 24 makes (24, 24, 1).
		obj.transform.localScale = new Vector3( size, size, 1 );
		UILabel label = obj.AddComponent<UILabel>();
		label.font = font;
		label.text = text;
		label.depth = depth;
		label.lineWidth = width;
		label.color = color;
		label.pivot = pivot;
		label.effectStyle = effect;
		label.effectColor = effectColor;
		return obj;
	}

	/// <summary>A click on the button sends functionName to target.</summary>
	public static GameObject CreateButton( UIAtlas atlas, int depth, Vector3 pos, string name, string functionName, string spriteName, GameObject parent, GameObject target ) {
		GameObject obj = CreateObject( pos, name, parent );
		obj.AddComponent<UIButton>();
		// The sprite is a child at the button's origin, drawn at the given depth.
		CreateSprite( atlas, SPRITE_TYPE.SIMPLE, depth, Vector3.zero, "Background", spriteName, obj, Color.white );
		UIButtonMessage message = obj.AddComponent<UIButtonMessage>();
		message.target = target;
		message.functionName = functionName;
		return obj;
	}
}
