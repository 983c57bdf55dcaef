/*
 * Controls a ground enemy. It idles facing the player, drives until within DIST_RANGE on x and 0.1
 * on z, then either idles again or fires from its first muzzle after a reaction delay. On each
 * fixed step, Controll applies gravity and ground friction before moving the character controller.
 * Fatal hits put it in a down state that sinks until grounded, followed by a short dead timer that
 * sets mIsDead. ShotBullet fires a railgun for B02_TANK and a missile for every other id.
 */
using UnityEngine;

/// <summary>
/// Enemy Tank Controll.
/// </summary>
public class EnemyControllTank : EnemyControll {
	// state
	private const int STATE_IDLE		= 0;
	private const int STATE_CHASE		= 1;
	private const int STATE_ATTACK		= 2;
	private const int STATE_DAMAGE		= 3;
	private const int STATE_DOWN		= 4;
	private const int STATE_DEAD		= 5;

	// end x
	private const float DIST_RANGE		= 4.0f;

	/// <summary>
	/// 初期化.
	/// </summary>
	public override void Init() {
		// init
		base.Init ();

		// setup
		SetState(STATE_IDLE);
	}

	/// <summary>
	/// ステートに入った時の初期化処理.
	/// </summary>
	public override void InitState() {
		switch(GetState()) {
		case STATE_IDLE:
			// Idle waits 1 plus up to 1 more, and attack waits 1 plus up to 2 more, each scaled by
			// the enemy's reaction rate.
			SetTimerEvent(GetReactionTime(1, 1), 1);
		break;
		case STATE_ATTACK:
			SetTimerEvent(GetReactionTime(1, 2), 1);
		break;
		case STATE_DOWN:
		break;
		case STATE_DEAD:
			SetTimerEvent(1, 1);
		break;
		}
	}

	/// <summary>
	/// ステートから抜けた時の処理.
	/// </summary>
	public override void ExitState() {
	}

	/// <summary>
	/// ループ更新.
	/// </summary>
	public override void LoopFixedRunning() {
		switch(GetState()) {
		case STATE_IDLE:
			ControllIdle();
		break;
		case STATE_ATTACK:
			ControllAttack();
		break;
		case STATE_CHASE:
			ControllChase();
		break;
		case STATE_DOWN:
			ControllDown();
		break;
		case STATE_DEAD:
			ControllDead();
		break;
		}

		transform.eulerAngles = mRotation;
		Controll ();
	}

	/// <summary>
	/// コントロール.
	/// </summary>
	private void Controll() {
		if(mControll.isGrounded) {
			if(mVector.y <= 0) {
				// 着地したらリセット
				mVector.y = 0;
				// Grounded steps keep 70 percent of the x and z speed, so the 0.1 knockback from a
				// hit fades to 0.07, then 0.049.
				mVector.x = mVector.x*0.7f;
				mVector.z = mVector.z*0.7f;
			}
		} else {
		}

		// 垂直方向には常に重力をかける
		mVector.y -= 0.03f;
		// Gravity of 0.03 per step pulls the vertical speed down to a cap of -0.2.
		if(mVector.y < -0.2f) {
			mVector.y = -0.2f;
		}

		mControll.Move(mVector);
	}

	/// <summary>
	/// ループ更新 : 待機.
	/// </summary>
	private void ControllIdle() {
		SetRotationToPlayer ();
		// Idle moves on to chase when GetTimerEvent returns 1, rather than by testing the counter
		// as the other states do.
		if(GetTimerEvent() == 1) {
			SetNextState(STATE_CHASE);
		}
	}

	/// <summary>
	/// ループ更新 : 攻撃.
	/// </summary>
	private void ControllAttack() {
		if(GetTimerEventCounter() <= 0) {
			ShotBullet();
			SetNextState(STATE_IDLE);
		}
	}

	/// <summary>
	/// ループ更新 : 移動.
	/// </summary>
	private void ControllChase() {
		float dist = Vector3.Distance(transform.position, mTargetObject.transform.position);
		Vector3 dir = transform.position - mTargetObject.transform.position;
		Vector3 spd = new Vector3(0, 0, 0);

		// X軸判定
		if(dir.x < -DIST_RANGE) {
			spd.x = 1.0f;
			mRotation.y = 90;
		} else if(DIST_RANGE < dir.x) {
			spd.x = -1.0f;
			mRotation.y = -90;
		}

		// Z軸判定
		if(dir.z < -0.1f) {
			spd.z = 1.0f;
		} else if(0.1f < dir.z) {
			spd.z = -1.0f;
		}

		if(spd.x == 0 && spd.z == 0) {
			// Half of all arrivals, and every arrival while the player is invincible or missing,
			// return to idle instead of attacking.
			if(Random.Range(0, 1f) <= 0.5f || IsEnableAttack() == false) {
				SetNextState(STATE_IDLE);
			} else {
				SetNextState(STATE_ATTACK);
			}
		}

		// 移動方向セット
		mVector.x = spd.x * (mData.mSpeed * 0.05f);
		// spd.y is never set in this method, so the vertical speed is zeroed here and gravity in
		// Controll takes over.
		mVector.y = spd.y * (mData.mSpeed * 0.05f);
		mVector.z = spd.z * (mData.mSpeed * 0.05f);
	}

	/// <summary>
	/// ループ更新 : ダウン.
	/// </summary>
	private void ControllDown() {
		// This extra 0.01 per step adds to the gravity in Controll until the tank touches the
		// ground.
		mVector.y -= 0.01f;
		if(mControll.isGrounded) {
			SetNextState(STATE_DEAD);
		}
	}

	/// <summary>
	/// ループ更新 : 死亡.
	/// </summary>
	private void ControllDead() {
		if(GetTimerEventCounter() <= 0) {
			mIsDead = true;
		}
	}

	/// <summary>
	/// 無敵判定.
	/// </summary>
	public override bool IsInvincible() {
		Debug.Log ("bit hit check");

		// state down は無敵
		if(GetState() == STATE_DOWN) {
			return true;
		}

		return false;
	}

	/// <summary>
	/// ダメージ.
	/// </summary>
	public override void Damage(GameParam.DIRECTION direction, DamageData info) {
		base.Damage (direction, info);
		if(mLife <= 0) {
			// A fatal hit during the dead timer flags death at once. Otherwise, life at zero
			// starts the down fall.
			if(GetState() == STATE_DEAD) {
				mIsDead = true;
			} else {
				SetNextState(STATE_DOWN);
			}
		} else {
			// A non-fatal hit knocks the tank 0.1 along x away from the attack side and restarts
			// idle with a fresh timer.
			if(direction == GameParam.DIRECTION.LEFT) {
				mVector.x = -0.1f;
			} else {
				mVector.x = 0.1f;
			}
			SetNextState(STATE_IDLE);
		}
	}

	/// <summary>
	/// 弾.
	/// </summary>
	public void ShotBullet() {
		// set position
		if(0 < mListMuzzle.Count) {
			// Bullets leave from the first child whose name contains Muzzle and use its facing.
			// With no such child, nothing is fired.
			Vector3 pos = mListMuzzle[0].transform.position;
			Vector3 rot = mListMuzzle[0].transform.eulerAngles;

			// set bullet
			switch(mId) {
			case EnemyManager.ID.B02_TANK:
				BulletManager.Create(GameParam.LAYER.L10_ENEMY, BulletManager.ID.RAILGUN, pos, rot);
				ParticleManager.Create(ParticleManager.ID.WEAPON_FLASH_01, pos);
				SoundManager.Play(SoundManager.SE.RAILGUN, 1f);
			break;
			default:
				BulletManager.Create(GameParam.LAYER.L10_ENEMY, BulletManager.ID.MISSILE, pos, rot);
				ParticleManager.Create(ParticleManager.ID.WEAPON_FLASH_00, pos);
				SoundManager.Play(SoundManager.SE.GRENADE, 1f);
			break;
			}
		}
	}

	void OnTriggerEnter(Collider col) {
	}
}
