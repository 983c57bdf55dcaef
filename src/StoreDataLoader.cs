/*
 * load reads the JSON text asset from Resources, deserializes an array of StoreData and appends
 * each card to the list of its type. A type with no case is dropped. The lists are never cleared,
 * so a second load adds every card again.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Reads the shop cards from Editor/StoreData and sorts them by item type.
/// </summary>
public class StoreDataLoader {

	public const string PATH_RESOURCE = "Editor/StoreData";

	public List<StoreData> mListMachine = new List<StoreData>();
	public List<StoreData> mListWeapon = new List<StoreData>();
	public List<StoreData> mListSword = new List<StoreData>();
	public List<StoreData> mListPowerup = new List<StoreData>();
	public List<StoreData> mListConsume = new List<StoreData>();
	public List<StoreData> mListCoin = new List<StoreData>();

	public void load() {
		TextAsset textAsset = Resources.Load( PATH_RESOURCE ) as TextAsset;
		StoreData[] array = JsonUtil.GetDeserialize<StoreData[]>( textAsset.text );

		foreach( StoreData item in array ) {
			switch( item.mType ) {
			case GameData.ITEM_TYPE.MACHINE:	mListMachine.Add( item );	break;
			// Left-arm items are the guns and right-arm items the swords, matching how
			// PlayerControll equips them.
			case GameData.ITEM_TYPE.ARM_L:		mListWeapon.Add( item );	break;
			case GameData.ITEM_TYPE.ARM_R:		mListSword.Add( item );		break;
			case GameData.ITEM_TYPE.POWERUP:	mListPowerup.Add( item );	break;
			case GameData.ITEM_TYPE.CONSUME:	mListConsume.Add( item );	break;
			case GameData.ITEM_TYPE.COIN:		mListCoin.Add( item );		break;
			}
		}
	}
}
