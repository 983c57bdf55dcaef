using System;
using UnityEngine;

[Serializable]
public class EnemyData {
	// モデル番号
	public enum MODEL {
		/// <summary>
		/// NONE is -1, so M00_BIT is 0; Unity stores enum fields as numbers, so reordering entries
		/// changes saved data.
		/// </summary>
		NONE = -1,       // なし
		M00_BIT,         // ビット0
		M01_BIT,         // ビット1
		M02_TANK,        // タンク0
		M03_TANK,        // タンク1
		M04_TANK,        // タンク2
		R00_ROBO,        // ロボット0
		R01_ROBO,        // ロボット1
		R02_ROBO,        // ロボット2
		R03_ROBO,        // ロボット3
		R04_ROBO,         // ロボット4
	};
	// ID
	public enum TYPE {
		/// <summary>
		/// Saved as numbers too, so keep the order when adding types.
		/// </summary>
		TANK,     // タンク(盾持ち)
		BIT,      // ビット(小さい・壁を飛び越える)
		ROBOT,    // ロボット(近接武器などを持つ)
	};

	// リソースパス
	public const string PATH_RESOURCE = "Editor/EnemyData";
	// 名称
	public string mName;
	// アイコン名
	public string mNameIcon;
	// 色(パレット色)
	public int mColor;
	// タイプ
	public TYPE mType;
	// ライフ
	public float mLife;
	// 攻撃力
	public float mAttackPower;
	// 移動速度
	public float mSpeed;
	// 反応速度
	public float mReactionRate;
	// 得点
	public int mScore;
	// モデルNo
	public MODEL mModelNo;
	// 装備品
	public SwordManager.ID mEquipId;
	// 攻撃に使用するアニメーションID
	public AnimationManager.ID mAttackAnimeId;
}
