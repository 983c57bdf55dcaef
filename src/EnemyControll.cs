using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Enemy base Controll.
/// </summary>
public class EnemyControll : MachineControll {
	// player object,data
	public GameObject mTargetObject;
	public PlayerControll mTargetControll;

	// enemy data
	public EnemyData mData;

	// special data
	public string mName;
	public string mNameIcon;

	// ID
	public EnemyManager.ID mId;

	// area no
	public int mAreaNo;

	// is destroyed
	public bool mIsDead;

	// is meleed
	private bool mIsMeleed;
	public bool IsMeleed { get { return mIsMeleed; } }

	// muzzle object
	public List<GameObject> mListMuzzle;

	/// <summary>
	/// 初期化.
	/// </summary>
	public override void Init() {
		// マズルオブジェクト格納
		Transform[] transforms = GetComponentsInChildren<Transform>();
		mListMuzzle = new List<GameObject>();
		if(0 < transforms.Length) {
			foreach(var tran in transforms) {
				// Any child whose name contains "Muzzle", in any case, becomes a muzzle, in
				// GetComponentsInChildren order.
				if(tran.name.IndexOf("Muzzle", System.StringComparison.OrdinalIgnoreCase) != -1) {
					mListMuzzle.Add(tran.gameObject);
					Debug.Log ("child objet name : " + tran.name);
				}
			}
		}

		// shadow
		ShadowManager.Create(transform);

		ResetParam ();
	}

	/// <summary>
	/// リセットパラメータ初期化.
	/// </summary>
	public virtual void ResetParam() {
		// init data
		mName = mData.mName;
		mNameIcon = mData.mNameIcon;
		mLifeMax = mData.mLife;
		mLife = mLifeMax;
		// init flag
		mIsDead = false;

		// for vector
		mVector = Vector3.zero;
		// Enemies start facing -90 degrees on y.
		mRotation = new Vector3 (0, -90, 0);

		mIsMeleed = false;
	}

	/// <summary>
	/// プレイヤーの方向を向く.
	/// </summary>
	public void SetRotationToPlayer() {
		float x = transform.position.x - mTargetObject.transform.position.x;
		// At exactly 0.2 neither branch runs, so the facing is kept.
		if(x < 0.2f) {
			mRotation.y = 90;
		} else if(0.2f < x) {
			mRotation.y = -90;
		}
	}

	/// <summary>
	/// 攻撃可能かどうか.
	/// </summary>
	public bool IsEnableAttack() {
		// Without a target controller, the target is treated as not attackable.
		if(mTargetControll != null) {
			if(mTargetControll.IsInvincible()) {
				return false;
			} else {
				return true;
			}
		}
		return false;
	}

	public bool IsDeadTarget() {
		if(mTargetControll != null) {
			if(mTargetControll.IsDead()) {
				return true;
			} else {
				return false;
			}
		}
		// A missing target counts as dead, so callers stop pursuing it.
		return true;
	}

	/// <summary>
	/// Loop.
	/// </summary>
	public override void LoopFixedRunning() {
	}

	/// <summary>
	/// 指定の時間を取得.
	/// </summary>
	public float GetReactionTime(float time, float random = 0) {
		// For example, time 2, random 3 and rate 0.5 give 1.0 to 2.5.
		return (time + Random.Range(0, random))* mData.mReactionRate;
	}

	/// <summary>
	/// ダメージ.
	/// </summary>
	public virtual void Damage(GameParam.DIRECTION direction, DamageData info) {
		mLife -= info.mDamage * GameParam.GetDamageRate ();
		// Attack type NONE marks a melee hit; the manager uses this flag to decide the range kill
		// score.
		if(info.mTypeAttack == DamageData.TYPE_ATTACK.NONE) {
			mIsMeleed = true;
		}
		// Life is clamped at zero so it never goes negative.
		if(mLife < 0) {
			mLife = 0;
		}
	}

	/// <summary>
	/// 無敵判定.
	/// </summary>
	public virtual bool IsInvincible() {
		return false;
	}

	void OnTriggerEnter(Collider col) {
	}
}
