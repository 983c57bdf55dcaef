using UnityEngine;

/// <summary>
/// The on-screen pad: one GamePad on each button object (its mId says which) reads NGUI presses,
/// and the joystick gives the stick.
/// </summary>
public class GamePad : MonoBehaviour {

	public enum ID {
		L,		// 射撃
		R,		// 近接
		G,		// ガード
		D,		// ポーズ
	}

	public ID mId;

	private static GameObject[] mListButton = new GameObject[4];
	private static bool[] mListPress = new bool[4];
	private static int[] mListDownFrame = new int[4];
	private static JoystickNGUI mJoystick;

	void Awake() {
		mListButton[(int)mId] = gameObject;
		mListPress[(int)mId] = false;
		mListDownFrame[(int)mId] = -1;
		mJoystick = GameObject.Find( "Joystick" ).GetComponent<JoystickNGUI>();
	}

	void OnPress( bool isPressed ) {
		mListPress[(int)mId] = isPressed;
		if( isPressed ) {
			// 次のフレームで押された扱い
			mListDownFrame[(int)mId] = Time.frameCount + 1;
		}
	}

	/// <summary>Pressed this frame.</summary>
	public static bool IsKeyDown( ID id ) {
		return mListDownFrame[(int)id] == Time.frameCount;
	}

	/// <summary>Held down.</summary>
	public static bool IsKeyPress( ID id ) {
		return mListPress[(int)id];
	}

	public static Vector2 GetStickPos() {
		return mJoystick.StickPos;
	}

	/// <summary>0 up, 90 right, -90 left.</summary>
	public static float GetStickDegrees() {
		return mJoystick.StickDegrees;
	}

	public static void SetActiveButtons( bool isActive ) {
		for( int i = 0; i < mListButton.Length; i++ ) {
			mListButton[i].SetActive( isActive );
			mListPress[i] = false;
		}
	}
}
