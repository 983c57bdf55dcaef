/*
 * Drives a flying enemy each fixed step. While idle it hovers within a height band. It then chases
 * the player until it is within 3 units on x and 0.1 on z, and afterwards either idles again or
 * fires a missile after a reaction delay. At zero life it enters a down state that starts the
 * trouble effect and sinks until grounded, then flags itself dead after a short timer. The state
 * handlers only set mVector; Controll applies it through the character controller after the
 * rotation is written.
 */
using UnityEngine;

/// <summary>
/// Enemy Bit Controll.
/// </summary>
public class EnemyControllBit : EnemyControll {
	// state
	private const int STATE_IDLE		= 0;
	private const int STATE_CHASE		= 1;
	private const int STATE_ATTACK		= 2;
	private const int STATE_DAMAGE		= 3;
	private const int STATE_DOWN		= 4;
	private const int STATE_DEAD		= 5;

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
			// The reaction time is 2 plus a random 0 to 3, scaled by the enemy's reaction rate, so
			// a rate of 1 gives an idle wait of 2 to 5.
			SetTimerEvent(GetReactionTime(2, 3), 1);
		break;
		case STATE_ATTACK:
			SetTimerEvent(GetReactionTime(2, 1), 1);
		break;
		case STATE_DOWN:
			// The trouble effect's sparks and smoke play while the enemy falls.
			mEffectControll.SetNextState(EffectControll.STATE_TROUBLE);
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
		case STATE_CHASE:
			ControllChase();
		break;
		case STATE_ATTACK:
			ControllAttack();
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
		mControll.Move(mVector);
	}

	/// <summary>
	/// ループ更新 : 待機.
	/// </summary>
	private void ControllIdle() {
		float x = transform.position.x - mTargetObject.transform.position.x;
		float z = transform.position.z - mTargetObject.transform.position.z;
		float dist = Vector3.Distance(transform.position, mTargetObject.transform.position);

		// プレイヤーの方向を向く
		SetRotationToPlayer ();

		//--------------
		// 垂直
		//--------------
		if(transform.position.y < 0.3f) {
			// Below 0.3 the upward drift grows by 0.001 each step, and above 1 it shrinks. Inside
			// the band the whole vector is damped by 0.8, which also bleeds off knockback along x.
			mVector.y += 0.001f;
		} else if(1 < transform.position.y) {
			mVector.y -= 0.001f;
		} else {
			mVector *= 0.8f;
		}

		//--------------
		// 共通
		// event終了で移動へ移動
		//--------------
		if(GetTimerEventCounter() <= 0) {
			// dont action to dead player
			if(IsDeadTarget() == false) {
				SetNextState(STATE_CHASE);
			}
			// The timer is reset even when the target is dead, so the enemy keeps re-checking
			// every 1.5 to 2 without leaving idle.
			SetTimerEvent(Random.Range(1.5f, 2.0f), 1);
		}
	}

	/// <summary>
	/// ループ更新 : 攻撃.
	/// </summary>
	private void ControllAttack() {
		mVector = Vector3.zero;

		if(GetTimerEventCounter() <= 0) {
			// The missile spawns at the body's own position and facing.
			BulletManager.Create(GameParam.LAYER.L10_ENEMY, BulletManager.ID.MISSILE, transform.position, transform.eulerAngles);
			SoundManager.Play(SoundManager.SE.GRENADE, 1f);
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
		if(dir.x < -3.0f) {
			spd.x = 1.0f;
			mRotation.y = 90;
		} else if(3.0f < dir.x) {
			spd.x = -1.0f;
			mRotation.y = -90;
		}

		// Z軸判定
		if(dir.z < -0.1f) {
			spd.z = 1.0f;
		} else if(0.1f < dir.z) {
			spd.z = -1.0f;
		}

		// Y軸判定
		if(transform.position.y < 1.5f) {
			// While chasing, height is steered toward the 1.5 to 2 band, which is higher than the
			// idle hover.
			spd.y = 1.0f;
		} else if(2.0f < transform.position.y) {
			spd.y = -1.0f;
		}

		// 目的地まで到達
		if(spd.x == 0 && spd.z == 0) {
			// Arrival counts only x and z. Thirty percent of arrivals, and every arrival while the
			// player cannot be attacked, return to idle instead of firing.
			if(Random.Range(0, 1f) <= 0.3f || IsEnableAttack() == false) {
				SetNextState(STATE_IDLE);
			} else {
				SetNextState(STATE_ATTACK);
			}
		}

		// 移動方向セット
		mVector.x = spd.x * (mData.mSpeed * 0.05f);
		// Each axis moves at 5 percent of mSpeed, so a speed of 4 gives 0.2 per step.
		mVector.y = spd.y * (mData.mSpeed * 0.05f);
		mVector.z = spd.z * (mData.mSpeed * 0.05f);
	}

	/// <summary>
	/// ループ更新 : ダウン.
	/// </summary>
	private void ControllDown() {
		// The body sinks by accelerating downward 0.01 per step; Controll adds no gravity for this
		// enemy.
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
			// A fatal hit after the dead timer has started marks the enemy dead at once. Any other
			// fatal hit sends it into the falling down state.
			if(GetState() == STATE_DEAD) {
				mIsDead = true;
			} else {
				SetNextState(STATE_DOWN);
			}
		} else {
			// A non-fatal hit pushes the enemy 0.1 along x away from the hit side and restarts
			// idle, which also restarts its reaction timer.
			if(direction == GameParam.DIRECTION.LEFT) {
				mVector.x = -0.1f;
			} else {
				mVector.x = 0.1f;
			}
			SetNextState(STATE_IDLE);
		}
	}

	void OnTriggerEnter(Collider col) {
	}
}
