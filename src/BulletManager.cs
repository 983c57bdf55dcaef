/*
 * Keeps every live bullet in one static list and moves each one a fixed step every physics tick.
 * Create sets a bullet's layer, kind and step vector. FixedUpdate first tests each bullet for a
 * hit or for passing its range, removing it if either is true, and otherwise moves it. Hit chooses
 * its targets by the bullet's layer: the enemies for player bullets, the player for all others.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Bullets fly along their rotation at their kind's speed. A player's bullet damages the first enemy
/// it touches, an enemy's bullet the player; a bullet is gone on a hit or past its range.
/// </summary>
public class BulletManager : MonoBehaviour {

	public enum ID {
		BULLET,
		SHELL,
		GRENADE,
		RAILGUN,
		MISSILE,
	}

	// 種類ごとの速度(1tick)・射程・ダメージ
	private static float[] mListSpeed = { 0.6f, 0.5f, 0.3f, 1.0f, 0.25f };
	/// <summary>
	/// Range, like speed and damage, is indexed by ID, so all three arrays must follow the order of
	/// the enum. For example, a GRENADE (speed 0.3, range 10) has covered 10.2 after 34 moves and
	/// is removed on the 35th tick.
	/// </summary>
	private static float[] mListRange = { 12.0f, 6.0f, 10.0f, 20.0f, 12.0f };
	private static float[] mListDamage = { 2.0f, 2.0f, 8.0f, 10.0f, 10.0f };

	/// <summary>
	/// Edge length of the cube used as a bullet's hit box.
	/// </summary>
	private static readonly Vector3 SIZE = new Vector3( 0.4f, 0.4f, 0.4f );

	private class Bullet {
		public GameObject mObject;
		public GameParam.LAYER mLayer;
		public ID mId;
		public Vector3 mVector;
		public float mDistance;
	}

	private static List<Bullet> mListBullet = new List<Bullet>();

	void Awake() {
		mListBullet.Clear();
	}

	/// <summary>
	/// The step is the rotation applied to (0, 0, speed). For example, rot (0, 90, 0) with BULLET
	/// gives a step of (0.6, 0, 0) per tick, which moves along +x.
	/// </summary>
	public static void Create( GameParam.LAYER layer, ID id, Vector3 pos, Vector3 rot ) {
		Bullet bullet = new Bullet();
		bullet.mObject = new GameObject( "bullet" );
		bullet.mObject.layer = (int)layer;
		bullet.mObject.transform.position = pos;
		bullet.mObject.transform.eulerAngles = rot;
		bullet.mLayer = layer;
		bullet.mId = id;
		bullet.mVector = Quaternion.Euler( rot ) * new Vector3( 0, 0, mListSpeed[(int)id] );
		mListBullet.Add( bullet );
	}

	void FixedUpdate() {
		// Walks the list backwards so that RemoveAt does not skip the next bullet.
		for( int i = mListBullet.Count - 1; 0 <= i; i-- ) {
			Bullet bullet = mListBullet[i];
			// The hit test comes before the move, so a bullet can hit at its spawn point on its
			// first tick.
			if( Hit( bullet ) || mListRange[(int)bullet.mId] < bullet.mDistance ) {
				Destroy( bullet.mObject );
				mListBullet.RemoveAt( i );
				continue;
			}
			bullet.mObject.transform.position += bullet.mVector;
			bullet.mDistance += mListSpeed[(int)bullet.mId];
		}
	}

	private static bool Hit( Bullet bullet ) {
		Bounds bounds = new Bounds( bullet.mObject.transform.position, SIZE );
		// The direction comes from the sign of the step's x: negative is LEFT, and zero counts as
		// RIGHT.
		GameParam.DIRECTION direction = bullet.mVector.x < 0 ? GameParam.DIRECTION.LEFT : GameParam.DIRECTION.RIGHT;
		DamageData info = new DamageData( mListDamage[(int)bullet.mId], DamageData.TYPE_ATTACK.RANGE, DamageData.TYPE_DAMAGE.NORMAL, SoundManager.SE.HIT_03 );

		if( bullet.mLayer == GameParam.LAYER.L09_PLAYER ) {
			// Only the first enemy that is not invincible and touches the bullet takes damage; the
			// order of FindObjectsOfType decides which one.
			foreach( EnemyControll enemy in FindObjectsOfType( typeof(EnemyControll) ) ) {
				if( !enemy.IsInvincible() && IsTouch( bounds, enemy.gameObject ) ) {
					enemy.Damage( direction, info );
					Effect( bullet );
					return true;
				}
			}
		} else if( FieldManager.mObjectPlayer != null && IsTouch( bounds, FieldManager.mObjectPlayer ) ) {
			if( FieldManager.mObjectPlayer.GetComponent<PlayerControll>().AttackFromEnemy( direction, info ) ) {
				Effect( bullet );
			}
			// The bullet is removed even when AttackFromEnemy returns false; it just shows no
			// spark and plays no sound.
			return true;
		}
		return false;
	}

	private static bool IsTouch( Bounds bounds, GameObject target ) {
		Collider collider = target.GetComponent<Collider>();
		// A target with no collider is never touched.
		return collider != null && collider.bounds.Intersects( bounds );
	}

	private static void Effect( Bullet bullet ) {
		ParticleManager.Create( ParticleManager.ID.SPARK_00, bullet.mObject.transform.position );
		SoundManager.Play( SoundManager.SE.HIT_03 );
	}
}
