using System;
using UnityEngine;

/// <summary>
/// mAmmoCapacity holds one ammo limit per category.
/// </summary>
[Serializable]
public class WeaponData {
	// リソースパス
	public const string PATH_RESOURCE = "Editor/WeaponData";
	// アニメーションID
	public AnimationManager.ID mAnimeId;
	// 弾のID
	public BulletManager.ID mBulletType;
	// 弾のSE
	public SoundManager.SE mBulletSoundNo;
	// ダメージ
	public int mDamage;
	// 弾数
	public int[] mAmmoCapacity;		// 各カテゴリの限界数
	// 銃名称
	public string mName;
	// ファイルパス
	public string mFilePath;
}
