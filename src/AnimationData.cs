/*
 * Serializable record for one animation: its name, extension-less file path, frame count, and the
 * ID and completion time of the next animation.
 */
using System;
using UnityEngine;

[Serializable]
public class AnimationData {
	// リソースパス
	public const string PATH_RESOURCE = "Editor/AnimationData";
	// 名称
	public string mName;
	// ファイルパス(拡張子なし・エディタ用取得値)
	public string mFileName;
	// 終了かどうか・奥義かどうか
	public bool mIsAction;
	// フレーム数
	public float mFrameCount;
	// 次のアニメ完了時間
	public float mCompletionNext;
	// 次のアニメーションのID
	public AnimationManager.ID mAnimationNext;
}
