/*
 * Runs the player's machine as a state machine. Init reads the equipped machine, left-arm weapon
 * and right-arm sword from GameData, derives speed, life and weapon from them, then enters
 * STATE_PLAY. Each tick, LoopFixedRunning clears the horizontal motion and lets the current state
 * read the GamePad or wait for its animation. It then moves the CharacterController with gravity.
 * State changes go through SetNextState, and InitState starts the new state's animation. Enemies
 * call AttackFromEnemy and IsInvincible to land hits.
 */
using UnityEngine;

/// <summary>
/// The player's machine, played with the GamePad: stick to move, L to fire the arm-L weapon, R to
/// swing the arm-R sword, G held to guard.
/// </summary>
public class PlayerControll : MachineControll {
	// state
	public const int STATE_PLAY		= 0;
	public const int STATE_MELEE	= 1;
	public const int STATE_SHOT		= 2;
	public const int STATE_GUARD	= 3;
	public const int STATE_DAMAGE	= 4;
	public const int STATE_DEAD		= 5;

	// 装甲1あたりのライフ, 機動力1あたりの速度(1tick)
	public const float LIFE_RATE	= 100.0f;
	public const float SPEED_RATE	= 0.02f;

	public WeaponControll mWeapon;
	private float mSpeed;

	public override void Init() {
		GameParam.MachineData data = GameParam.mMachineData[GameData.GetEquipment( GameData.ITEM_TYPE.MACHINE )];
		// Speed is per move: mobility 5 gives 5 × 0.02 = 0.1 units at full stick.
		mSpeed = data.mMobility * SPEED_RATE;
		mLifeMax = data.mArmor * LIFE_RATE;
		mLife = mLifeMax;
		mRotation = new Vector3( 0, 90, 0 );

		int armL = GameData.GetEquipment( GameData.ITEM_TYPE.ARM_L );
		mWeapon = WeaponManager.CreateWeapon( armL, (int)GameData.GetWeaponLevel( armL ) );
		mWeapon.SetParent( mAnime.GetBone( AnimationManager.BONEID.HAND_L ) );
		mWeapon.ReloadAmmo();

		SetupSword( GameData.GetEquipment( GameData.ITEM_TYPE.ARM_R ), 11 );

		SetState( STATE_PLAY );
	}

	public override void InitState() {
		switch( GetState() ) {
		case STATE_PLAY:
			mAnime.PlayAnime( AnimationManager.ID.IDLE, 0.5f );
			break;
		case STATE_MELEE:
			mAnime.PlayAnime( mSword.mData.mAnimeId, 0 );
			// Cleared so the new swing can hit once.
			mSword.mIsAttackHit = false;
			mSword.mHitObject = null;
			break;
		case STATE_SHOT:
			mAnime.PlayAnime( mWeapon.mData.mAnimeId, 0 );
			break;
		case STATE_GUARD:
			mAnime.PlayAnime( AnimationManager.ID.GUARD, 0 );
			break;
		case STATE_DAMAGE:
			mAnime.PlayAnime( AnimationManager.ID.DAMAGE, 0 );
			break;
		case STATE_DEAD:
			mAnime.PlayAnime( AnimationManager.ID.DOWN, 0 );
			break;
		}
	}

	public override void LoopFixedRunning() {
		// Zeroed each tick, so every state but PLAY stands in place. The y part is kept for
		// gravity.
		mVector.x = 0;
		mVector.z = 0;

		switch( GetState() ) {
		case STATE_PLAY:
			ControllPlay();
			break;
		case STATE_MELEE:
			ControllMelee();
			break;
		case STATE_GUARD:
			if( !GamePad.IsKeyPress( GamePad.ID.G ) ) {
				SetNextState( STATE_PLAY );
			}
			break;
		case STATE_SHOT:
		case STATE_DAMAGE:
			// モーション終了で操作へ
			if( mAnime.IsAction() ) {
				SetNextState( STATE_PLAY );
			}
			break;
		}

		transform.eulerAngles = mRotation;
		Controll();
	}

	private void Controll() {
		// Vertical speed resets only when grounded and not rising. Gravity then takes 0.03 per
		// tick, down to -0.2. From 0 it reads -0.03, -0.06 and so on, and clamps on the seventh
		// tick (-0.21 becomes -0.2).
		if( mControll.isGrounded && mVector.y <= 0 ) {
			mVector.y = 0;
		}
		// 重力
		mVector.y -= 0.03f;
		if( mVector.y < -0.2f ) {
			mVector.y = -0.2f;
		}
		mControll.Move( mVector );
	}

	private void ControllPlay() {
		Vector2 stick = GamePad.GetStickPos();
		if( stick.x != 0 ) {
			// Facing is only 90 or -90 and changes only on sideways stick, so a vertical or
			// centered stick keeps the last facing.
			mRotation.y = 0 < GamePad.GetStickDegrees() ? 90 : -90;
		}
		mVector.x = stick.x * mSpeed;
		mVector.z = stick.y * mSpeed;

		AnimationManager.ID anime = ( stick.x != 0 || stick.y != 0 ) ? AnimationManager.ID.WALK : AnimationManager.ID.IDLE;
		// Restarted only on a change, so walking doesn't restart its animation each tick.
		if( !mAnime.IsPlay( anime ) ) {
			mAnime.PlayAnime( anime, 0.5f );
		}

		// R beats L, and L beats G. R and L act on the press, G while it is held.
		if( GamePad.IsKeyDown( GamePad.ID.R ) ) {
			SetNextState( STATE_MELEE );
		} else if( GamePad.IsKeyDown( GamePad.ID.L ) ) {
			if( mWeapon.CheckShot( new Vector3( 0, mRotation.y, 0 ) ) ) {
				SetNextState( STATE_SHOT );
			}
		} else if( GamePad.IsKeyPress( GamePad.ID.G ) ) {
			SetNextState( STATE_GUARD );
		}
	}

	/// <summary>A swing hits the enemy the sword touches once, as melee.</summary>
	private void ControllMelee() {
		// One hit per swing: it needs the attack frame, a touched object and no hit yet in this
		// swing.
		if( mAnime.IsAttackFrame() && mSword.mHitObject != null && !mSword.mIsAttackHit ) {
			EnemyControll enemy = mSword.mHitObject.GetComponent<EnemyControll>();
			if( enemy != null && !enemy.IsInvincible() ) {
				DamageData info = new DamageData(
					mAnime.mAttack.mDamage * mSword.mData.mPower,
					DamageData.TYPE_ATTACK.NONE,
					mAnime.mAttack.mTypeDamage,
					mAnime.mAttack.mSe );
				enemy.Damage( GetDirection(), info );
				mSword.EffectHitNormal();
				mSword.mIsAttackHit = true;
			}
		}
		// Cleared each tick, so only a touch reported since the last tick counts.
		mSword.mHitObject = null;

		if( !mAnime.IsAttackMotion() ) {
			SetNextState( STATE_PLAY );
		}
	}

	/// <summary>
	/// False while invincible, dead or guarding toward the attacker; else the hit is taken and the
	/// machine blinks invincible.
	/// </summary>
	public bool AttackFromEnemy( GameParam.DIRECTION direction, DamageData info ) {
		if( IsInvincible() || IsDead() ) {
			return false;
		}
		if( GetState() == STATE_GUARD && GetDirection() != direction ) {
			return false;
		}

		mLife -= info.mDamage;
		// Life 50 and damage 80 end at 0 and DEAD. The invincibility below is set either way.
		if( mLife <= 0 ) {
			mLife = 0;
			SetNextState( STATE_DEAD );
		} else {
			SetNextState( STATE_DAMAGE );
		}
		mEffectControll.SetInvincible();
		return true;
	}

	/// <summary>A dead machine takes no hit either.</summary>
	public bool IsInvincible() {
		return IsDead()
			|| mEffectControll.GetState() == EffectControll.STATE_INVINCIBLE
			|| mEffectControll.GetNextState() == EffectControll.STATE_INVINCIBLE;
	}

	public bool IsDead() {
		// Life 0 counts too, so a machine is dead after Suicide or a lethal hit, even before the
		// pending DEAD state is applied.
		return GetState() == STATE_DEAD || mLife <= 0;
	}

	public void Respawn() {
		mLife = mLifeMax;
		mWeapon.ReloadAmmo();
		mEffectControll.SetInvincible();
		SetNextState( STATE_PLAY );
	}

	public void Suicide() {
		mLife = 0;
		SetNextState( STATE_DEAD );
	}
}
