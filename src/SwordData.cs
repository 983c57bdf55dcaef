/*
 * Serializable sword record: name, extension-less file path, attack power and its animation ID.
 */
using System;
using UnityEngine;

[Serializable]
public class SwordData {
	// リソースパス
	public const string PATH_RESOURCE = "Editor/SwordData";
	// 名称
	public string mName;
	// ファイルパス(拡張子なし・エディタ用取得値)
	public string mFileName;
	// 攻撃力
	public float mPower;
	// アニメーションID
	public AnimationManager.ID mAnimeId;
}
