/*
 * Controls a sword-wielding humanoid enemy through idle, chase, chase-to-attack, attack, damage,
 * down and wake states. LoopFixedRunning runs the state handler and writes the facing, then
 * Controll applies gravity and moves the character controller. During the damage state,
 * LoopMainRunning watches the animations to advance from blown to bounced to down. Damage chooses
 * between a launch into the air, a fatal knockdown that starts the trouble effect, or a plain hit
 * reaction, and the down and wake states report invincible. Sword contacts reach the player
 * through AttackToPlayer at most once per swing.
 */
using UnityEngine;

/// <summary>
/// Enemy Boss Controll.
/// </summary>
public class EnemyControllBoss : EnemyControll {
	// state
	private const int STATE_IDLE					= 0;
	private const int STATE_CHASE					= 1;
	private const int STATE_CHASE_TO_ATTACK			= 2;
	private const int STATE_ATTACK					= 3;
	private const int STATE_DAMAGE					= 4;
	private const int STATE_DOWN					= 5;
	private const int STATE_WAKE					= 6;

	/// <summary>
	/// 初期化.
	/// </summary>
	public override void Init() {
		// init
		base.Init ();
		// Equips the sword, then anchors the trouble effect's smoke and explosions to the spine
		// bone.
		SetupSword((int)mData.mEquipId, 12);

		// init dress effect
		mEffectControll.mTransform = mAnime.GetBone(AnimationManager.BONEID.SPINE);

		// setup
		SetState(STATE_IDLE);
	}

	/// <summary>
	/// ステートに入った時の初期化処理.
	/// </summary>
	public override void InitState() {
		switch(GetState()) {
		case STATE_IDLE:
			SetTimerEvent(GetReactionTime(1, 2), 1);
			mAnime.PlayAnime(AnimationManager.ID.IDLE, 0.5f);
		break;
		case STATE_CHASE:
			// Integer Random.Range excludes its maximum, so chase gets a timer of 5 to 9.
			SetTimerEvent(5 + Random.Range(0, 5), 1);
			mAnime.PlayAnime(AnimationManager.ID.WALK, 0.5f);
		break;
		case STATE_CHASE_TO_ATTACK:
			// Chase-to-attack gets a timer of 2 to 6.
			SetTimerEvent(2 + Random.Range(0, 5), 1);
			mAnime.PlayAnime(AnimationManager.ID.WALK, 0.5f);
		break;
		case STATE_ATTACK:
			mAnime.PlayAnime(mData.mAttackAnimeId, 0);
			// Clearing this flag lets the new swing land one hit.
			mSword.mIsAttackHit = false;
		break;
		case STATE_DOWN:
			SetTimerEvent(1, 1);
		break;
		case STATE_WAKE:
		break;
		}
	}

	/// <summary>
	/// ステートから抜けた時の処理.
	/// </summary>
	public override void ExitState() {
	}

	/// <summary>
	/// ループ更新(メイン)
	/// </summary>
	public override void LoopMainRunning() {
		switch(GetState()) {
		case STATE_IDLE:
		break;
		case STATE_CHASE:
		break;
		case STATE_CHASE_TO_ATTACK:
		break;
		case STATE_ATTACK:
		break;
		case STATE_DAMAGE:
			// While airborne nothing advances. On landing, a BLOWN animation switches to the
			// bounce with a sound, and once the down idle plays the enemy enters down. A plain
			// damage animation that has returned to IDLE goes straight back to idle.
			if(mControll.isGrounded) {
				if(mAnime.IsPlay(AnimationManager.ID.BLOWN)) {
					mAnime.PlayAnime(AnimationManager.ID.DOWN_BOUND, 0);
					SoundManager.Play(SoundManager.SE.DOWN, 1f);
				} else if(mAnime.IsPlay(AnimationManager.ID.DOWN_IDLE)) {
					SetNextState(STATE_DOWN);
				}
			} else {
			}
			if(mAnime.IsPlay(AnimationManager.ID.IDLE)) {
				SetNextState(STATE_IDLE);
			}
		break;
		case STATE_DOWN:
		break;
		case STATE_WAKE:
		break;
		}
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
		case STATE_CHASE_TO_ATTACK:
			ControllChaseToAttack();
		break;
		case STATE_ATTACK:
			ControllAttack();
		break;
		case STATE_DAMAGE:
			ControllDamage();
		break;
		case STATE_DOWN:
			ControllDown();
		break;
		case STATE_WAKE:
			ControllWake();
		break;
		}

		transform.eulerAngles = mRotation;
		Controll ();
	}

	/// <summary>
	/// ループ更新 : 待機.
	/// </summary>
	private void ControllIdle() {
		float x = transform.position.x - mTargetObject.transform.position.x;
		float z = transform.position.z - mTargetObject.transform.position.z;
		float dist = Vector3.Distance(transform.position, mTargetObject.transform.position);

		// プレイヤーの方向を向く
		if(x < 0.2f) {
			mRotation.y = 90;
		} else if(0.2f < x) {
			mRotation.y = -90;
		}

		//--------------
		// 共通
		// event終了で移動へ移動
		//--------------
		if(GetTimerEventCounter() <= 0) {
			// プレイヤーが近いなら攻撃
			if(Mathf.Abs(x) < 2.0f && Mathf.Abs(z) < 0.5f) {
				// Close means within 2 on x and 0.5 on z. If the player cannot be attacked, the
				// boss simply waits another timer cycle.
				if(IsEnableAttack()) {
					SetNextState(STATE_ATTACK);
				}
			} else {
				// プレイヤーの生存時
				if(IsDeadTarget() == false) {
					// Seventy percent of far cases chase to a 3-unit stand-off; the rest close to
					// 1.5 units and attack.
					var r = Random.Range(0, 1.0f);
					if(r <= 0.7f) {
						SetNextState(STATE_CHASE);
					} else {
						SetNextState(STATE_CHASE_TO_ATTACK);
					}
				}
			}
			SetTimerEvent(Random.Range(1.5f, 2.0f), 1);
		}
	}

	/// <summary>
	/// コントロール.
	/// </summary>
	private void Controll() {
		if(mControll.isGrounded) {
			// Landing zeroes the vertical speed and keeps 70 percent of the horizontal speed on
			// each grounded step, so a 0.1 knockback decays to 0.07, then 0.049.
			if(mVector.y <= 0) {
				// 着地したらリセット
				mVector.y = 0;
				mVector.x = mVector.x*0.7f;
				mVector.z = mVector.z*0.7f;
			}
		} else {
		}

		// 垂直方向には常に重力をかける
		mVector.y -= 0.03f;
		// Gravity is 0.03 per step and the fall speed is capped at 0.2, so the 0.2 launch from a
		// blown hit turns downward after seven steps.
		if(mVector.y < -0.2f) {
			mVector.y = -0.2f;
		}

		mControll.Move(mVector);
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

		// 目的地まで到達
		if(spd.x == 0 && spd.z == 0) {
			// This plain chase does not check its timer here. It ends on arrival, on touching
			// another enemy, or on a new hit.
			SetNextState(STATE_IDLE);
		}

		// 移動方向セット
		mVector.x = spd.x * (mData.mSpeed * 0.05f);
		mVector.z = spd.z * (mData.mSpeed * 0.05f);
	}

	/// <summary>
	/// ループ更新 : 移動後攻撃.
	/// </summary>
	private void ControllChaseToAttack() {
		float dist = Vector3.Distance(transform.position, mTargetObject.transform.position);
		Vector3 dir = transform.position - mTargetObject.transform.position;
		Vector3 spd = new Vector3(0, 0, 0);

		// X軸判定
		if(dir.x < -1.5f) {
			spd.x = 1.0f;
			mRotation.y = 90;
		} else if(1.5f < dir.x) {
			spd.x = -1.0f;
			mRotation.y = -90;
		}

		// Z軸判定
		if(dir.z < -0.1f) {
			spd.z = 1.0f;
		} else if(0.1f < dir.z) {
			spd.z = -1.0f;
		}

		// 目的地まで到達
		if(spd.x == 0 && spd.z == 0) {
			// Reaching 1.5 units on x and 0.1 on z attacks if the player can be hit, and idles
			// otherwise.
			if(IsEnableAttack()) {
				SetNextState(STATE_ATTACK);
			} else {
				SetNextState(STATE_IDLE);
			}
		}

		// When the 2 to 6 timer runs out, the boss requests idle even if it has not arrived.
		if(GetTimerEventCounter() <= 0) {
			SetNextState(STATE_IDLE);
		} else if(spd.x == 0 && spd.z == 0 && IsEnableAttack()) {
			SetNextState(STATE_ATTACK);
		}

		// 移動方向セット
		mVector.x = spd.x * (mData.mSpeed * 0.05f);
		mVector.z = spd.z * (mData.mSpeed * 0.05f);
	}

	/// <summary>
	/// ループ更新 : 攻撃.
	/// </summary>
	private void ControllAttack() {
		// attack to target
		if((mAnime.IsAttackFrame() == true) && mSword.mHitObject != null && mSword.mIsAttackHit == false) {
			// A hit counts only during the animation's attack frames, only with a target touching
			// the sword, and only once per swing because of mIsAttackHit.
			bool isAttack = AttackToPlayer(mSword.mHitObject);
			if(isAttack == true) {
				mSword.mIsAttackHit = true;
			}
		}
		// The hit object is cleared every step, so only contacts reported since the previous step
		// are considered.
		mSword.mHitObject = null;

		// 攻撃モーション終了で待機へ
		if(mAnime.IsAttackMotion() == false) {
			SetNextState(STATE_IDLE);
		}
	}

	/// <summary>
	/// ループ更新 : ダメージ.
	/// </summary>
	private void ControllDamage() {
	}

	/// <summary>
	/// ループ更新 : ダウン.
	/// </summary>
	private void ControllDown() {
		if(GetTimerEventCounter() <= 0) {
			// After the one-unit down timer, a boss with life left plays the wake animation. A
			// boss with no life left is flagged dead for EnemyManager to remove.
			if(0 < mLife) {
				mAnime.PlayAnime(AnimationManager.ID.DOWN_WAKE, 0);
				SetNextState(STATE_WAKE);
			} else {
				mIsDead = true;
			}
		}
	}

	/// <summary>
	/// ループ更新 : 起き上がり.
	/// </summary>
	private void ControllWake() {
		if(mAnime.IsAction()) {
			SetNextState(STATE_IDLE);
		}
	}

	/// <summary>
	/// 無敵判定.
	/// </summary>
	public override bool IsInvincible() {
		// state wake & down は無敵
		if(GetState() == STATE_WAKE || GetState() == STATE_DOWN) {
			return true;
		}

		return false;
	}

	/// <summary>
	/// ダメージ.
	/// </summary>
	public override void Damage(GameParam.DIRECTION direction, DamageData info) {
		// parent
		base.Damage (direction, info);

		// down create
		if(info.mTypeDamage == DamageData.TYPE_DAMAGE.BLOWN || mAnime.IsPlay(AnimationManager.ID.DOWN)) {
			// A BLOWN hit, or any hit while the DOWN animation plays, launches the boss 0.1
			// sideways away from the attacker and 0.2 upward.
			mAnime.PlayAnime(AnimationManager.ID.BLOWN, 0);
			if(direction == GameParam.DIRECTION.LEFT) {
				mVector.x = -0.1f;
			} else {
				mVector.x = 0.1f;
			}
			mVector.y = 0.2f;
			SetNextState(STATE_DAMAGE);
		} else if(mLife <= 0) {
			// A fatal normal hit knocks the boss down on the spot and starts the trouble effect. A
			// fatal blown hit goes through the damage state instead and reaches down after
			// landing.
			mAnime.PlayAnime(AnimationManager.ID.DOWN, 0);
			mEffectControll.SetNextState(EffectControll.STATE_TROUBLE);
			SetNextState(STATE_DOWN);
		} else {
			mAnime.PlayAnime(AnimationManager.ID.DAMAGE, -1);
			SetNextState(STATE_DAMAGE);
		}
	}
	void OnTriggerEnter(Collider col) {
		Debug.Log ("collision enter : " + col.gameObject.layer);
		// Touching another enemy while in plain chase stops the chase.
		if(col.gameObject.layer == (int)GameParam.LAYER.L10_ENEMY) {
			if(GetState() == STATE_CHASE) {
				SetNextState(STATE_IDLE);
			}
		}
	}

	/// <summary>
	/// 攻撃機能.
	/// </summary>
	private bool AttackToPlayer(GameObject obj) {
		PlayerControll player = obj.GetComponentInChildren<PlayerControll>();
		if(player != null) {
			DamageData info = new DamageData(
				mAnime.mAttack.mDamage,
				mAnime.mAttack.mTypeAttack,
				mAnime.mAttack.mTypeDamage,
				mAnime.mAttack.mSe);
			// Damage is scaled by sword power plus the boss's attack power: an animation damage of
			// 10 with powers 2 and 3 gives 50.
			info.mDamage *= (mSword.mData.mPower + mData.mAttackPower);
			if(player.AttackFromEnemy(GetDirection(), info)) {
				// A landed hit shows the boss's name and life on the HUD with a timer of 5.
				HudManager.mLifeEnemy.SetTimer(5);
				HudManager.mLifeEnemy.Setup(mData.mName, mData.mNameIcon, mLife, mLifeMax);
				mSword.EffectHitNormal();
				mSword.mHitObject = null;
				return true;
			}
		}
		return false;
	}
}
