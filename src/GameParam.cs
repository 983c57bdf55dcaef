/*
 * Holds game-wide constants and the play settings. The rates and the mode are static fields: a
 * value set in one scene stays until it is set again, and every reader sees the same value through
 * the Get and Is methods.
 */
using UnityEngine;

/// <summary>
/// Game settings: limits, rates, the machines' parameters and the play mode.
/// </summary>
public class GameParam {

	public enum DIRECTION {
		LEFT,
		RIGHT,
	}

	// Unity layer numbers
	public enum LAYER {
		/// <summary>
		/// Used as GameObject layer numbers; Builders puts the enemy templates on 10.
		/// </summary>
		L09_PLAYER = 9,
		L10_ENEMY = 10,
	}

	// 無敵時間(tick)
	public const int COUNT_INVINCIBLE = 100;

	// エリアごとの敵数と同時出現数
	public const int AREA_ENEMY_NUM = 6;
	/// <summary>
	/// Cap on how many enemies an area has out at once.
	/// </summary>
	public const int MAX_ENEMY_IN_AREA = 3;

	/// <summary>
	/// Upper limits for the saved counters and for item stock.
	/// </summary>
	public const int MAX_PLAY_COUNT = 99999999;
	public const int MAX_SCORE = 999999999;
	public const int MAX_ENEMY_KILL = 99999999;
	public const int MAX_COIN = 999999999;
	public const int MAX_ITEM_NUM = 99;

	public const float SCORE_RATE_NORMAL = 1.0f;
	public const float SCORE_RATE_UP = 2.0f;
	public const float ITEMDROP_RATE_NORMAL = 1.0f;
	public const float ITEMDROP_RATE_UP = 2.0f;
	public const float DAMAGE_RATE_NORMAL = 1.0f;
	public const float DAMAGE_RATE_UP = 1.5f;

	/// <summary>
	/// These start at the normal rates with survival mode off, and nothing in this class resets
	/// them.
	/// </summary>
	private static float mScoreRate = SCORE_RATE_NORMAL;
	private static float mItemDropRate = ITEMDROP_RATE_NORMAL;
	private static float mDamageRate = DAMAGE_RATE_NORMAL;
	private static bool mIsSurvivalMode = false;

	public class MachineData {
		public string mName;
		public int mMobility;
		public int mArmor;

		public MachineData( string name, int mobility, int armor ) {
			mName = name;
			mMobility = mobility;
			mArmor = armor;
		}
	}

	// GameData.ITEM_MACHINE順
	public static MachineData[] mMachineData = {
		new MachineData( "GENERAL", 3, 3 ),
		new MachineData( "PHANTOM", 5, 2 ),
		new MachineData( "ELEPHANT", 2, 5 ),
		new MachineData( "HAWK", 4, 3 ),
		new MachineData( "GUARDIAN", 3, 5 ),
	};

	// ハイパーアーマーの効果時間(秒) レベル順
	public static float[] mListItemEffectTime = { 3, 4, 5, 6, 8 };

	/// <summary>
	/// For example, SetScoreRate(SCORE_RATE_UP) sets the score rate to 2.0 for every later reader.
	/// </summary>
	public static void SetScoreRate( float rate ) { mScoreRate = rate; }
	public static float GetScoreRate() { return mScoreRate; }
	public static void SetItemDropRate( float rate ) { mItemDropRate = rate; }
	public static float GetItemDropRate() { return mItemDropRate; }
	public static void SetDamageRate( float rate ) { mDamageRate = rate; }
	public static float GetDamageRate() { return mDamageRate; }
	public static void SetSurvivalMode( bool isSurvival ) { mIsSurvivalMode = isSurvival; }
	public static bool IsSurvivalMode() { return mIsSurvivalMode; }
}
