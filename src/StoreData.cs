using System;
using UnityEngine;

/// <summary>
/// Store entry priced in mCoin, grouped by GameData.ITEM_TYPE.
/// </summary>
[Serializable]
public class StoreData {
	// 番号
	public int mIndex;
	// アイテムの種類.
	public GameData.ITEM_TYPE mType;
	// 名称
	public string mItemName;
	// 説明
	public string mDescription;
	// スプライト名
	public string mSpriteName;
	// コイン
	public int mCoin;
}
