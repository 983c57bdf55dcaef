/*
 * Keeps item boxes in two parallel static lists, the objects and their kinds, which must stay the
 * same length and order. CheckDrop may add a box where an enemy stood. FixedUpdate checks every
 * box against the player's collider bounds and removes any box it touches, after applying it
 * through Pick.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Item boxes dropped by enemies; the player picks one up by touching it.
/// </summary>
public class ItemManager : MonoBehaviour {

	public enum ID {
		AMMO,		// 弾薬
		ARMOR,		// 装甲修理
		HYPER,		// ハイパーアーマー(オレンジ)
	}

	/// <summary>
	/// The drop chance per enemy: 0.3 at the normal rate and 0.6 when the rate is ITEMDROP_RATE_UP.
	/// </summary>
	public const float DROP_RATE = 0.3f;
	private static readonly Vector3 SIZE = new Vector3( 1, 1, 1 );

	private static List<GameObject> mListItem = new List<GameObject>();
	private static List<ID> mListId = new List<ID>();

	void Awake() {
		mListItem.Clear();
		mListId.Clear();
	}

	/// <summary>The orange box drops only once hyper armor is bought.</summary>
	public static void CheckDrop( Vector3 pos ) {
		if( Random.Range( 0, 1.0f ) < DROP_RATE * GameParam.GetItemDropRate() ) {
			int level = GameData.GetItemData( GameData.ITEM_TYPE.POWERUP, (int)GameData.ITEM_POWERUP.C00_HYPER_ARMOR );
			// Random.Range with whole numbers excludes its maximum, so the result is 0 or 1 (AMMO
			// or ARMOR) until hyper armor reaches level 1, and 0 to 2 after that.
			ID id = (ID)Random.Range( 0, 0 < level ? 3 : 2 );
			GameObject obj = new GameObject( "Item" + id );
			// The box rests at y 0, below the enemy's position.
			obj.transform.position = new Vector3( pos.x, 0, pos.z );
			mListItem.Add( obj );
			mListId.Add( id );
		}
	}

	void FixedUpdate() {
		if( FieldManager.mObjectPlayer == null ) {
			return;
		}
		PlayerControll player = FieldManager.mObjectPlayer.GetComponent<PlayerControll>();
		Bounds body = FieldManager.mObjectPlayer.GetComponent<Collider>().bounds;
		for( int i = mListItem.Count - 1; 0 <= i; i-- ) {
			// Lifting the 1-unit box by 0.5 makes it span y 0 to 1 above where it rests.
			if( body.Intersects( new Bounds( mListItem[i].transform.position + new Vector3( 0, 0.5f, 0 ), SIZE ) ) ) {
				Pick( player, mListId[i] );
				Destroy( mListItem[i] );
				mListItem.RemoveAt( i );
				mListId.RemoveAt( i );
			}
		}
	}

	private static void Pick( PlayerControll player, ID id ) {
		SoundManager.Play( SoundManager.SE.AIM_02 );
		switch( id ) {
		case ID.AMMO:
			player.mWeapon.ReloadAmmo();
			break;
		case ID.ARMOR:
			// Armor repair restores life to its maximum.
			player.mLife = player.mLifeMax;
			break;
		case ID.HYPER:
			// レベル1..5 が効果時間の0..4
			int level = GameData.GetItemData( GameData.ITEM_TYPE.POWERUP, (int)GameData.ITEM_POWERUP.C00_HYPER_ARMOR );
			// Level 1 maps to index 0, which is 3 seconds. With a fixed step of 0.02 seconds, that
			// is 150 ticks of invincibility.
			float time = GameParam.mListItemEffectTime[level - 1];
			player.mEffectControll.SetInvincible( (int)( time / Time.fixedDeltaTime ) );
			break;
		}
	}
}
