/*
 * Drives a machine's visual effects through three states. NORMAL restores a white tint when
 * entered. TROUBLE emits smoke and explosion particles at mTransform every 10 to 14 fixed steps.
 * INVINCIBLE blinks the skinned meshes between white and a grey tint until mTimer runs out, then
 * returns to NORMAL. Init must run before ChangeMaterialColor, because that method reads the
 * renderer array Init gathers.
 */
using UnityEngine;

/// <summary>
/// エフェクトコントロール.
/// </summary>
public class EffectControll : StateObject {
	// state
	public const int STATE_NONE = -1;
	public const int STATE_NORMAL = 0;
	public const int STATE_TROUBLE = 1;
	public const int STATE_INVINCIBLE = 2;

	// for sparking
	public int mTimer;

	// spark基準モデルのTransform
	public Transform mTransform;
	// mesh renderer
	private SkinnedMeshRenderer[] mListSkinmeshRenderer;

	/// <summary>
	/// 初期化.
	/// </summary>
	public override void Init() {
		// Collects every SkinnedMeshRenderer under this object once, so that later color changes
		// reach all of them.
		mListSkinmeshRenderer = gameObject.GetComponentsInChildren<SkinnedMeshRenderer>();
		SetState(STATE_NONE);
	}

	/// <summary>
	/// ステート初期化.
	/// </summary>
	public override void InitState() {
		switch(GetState()) {
		case STATE_NORMAL:
			ChangeMaterialColor(Color.white);
		break;
		case STATE_TROUBLE:
		break;
		case STATE_INVINCIBLE:
		break;
		}
	}

	/// <summary>
	/// ステートLoop.
	/// </summary>
	public override void LoopFixedRunning() {
		switch(GetState()) {
		case STATE_NORMAL:
		break;
		case STATE_TROUBLE:
			mTimer--;
			if(mTimer <= 0) {
				// Integer Random.Range excludes its maximum, so the next burst comes after 10 to
				// 14 fixed steps.
				mTimer = Random.Range(10, 15);
				ParticleManager.Create(ParticleManager.ID.SMOKE_05, mTransform.position);
				ParticleManager.Create(ParticleManager.ID.EXPLOSION_03, mTransform.position);
				Debug.Log ("#####====7====####");
			}
		break;
		case STATE_INVINCIBLE:
			mTimer--;
			if(0 < mTimer) {
				// Blinks with a six-step period: remainder 3 sets white and remainder 0 sets grey.
				// With mTimer counting down from 12, the color flips at 12 (grey), 9 (white), 6
				// (grey) and 3 (white). At 0 the switch to NORMAL restores white through
				// InitState.
				if(mTimer % 6 == 3) {
					ChangeMaterialColor(Color.white);
				} else if(mTimer % 6 == 0) {
					ChangeMaterialColor(new Color(0.7f, 0.7f, 0.7f, 0.7f));
				}
			} else {
				SetNextState(STATE_NORMAL);
			}
		break;
		}
	}

	/// <summary>
	/// マテリアルの色変更.
	/// </summary>
	public void ChangeMaterialColor(Color color) {
		if(0 < mListSkinmeshRenderer.Length) {
			foreach(var renderer in mListSkinmeshRenderer) {
				renderer.renderer.material.SetColor("_Color", color);
			}
		}
	}
	
	/// <summary>
	/// 無敵.
	/// </summary>
	public void SetInvincible(int count = -1) {
		if(count < 0) {
			count = GameParam.COUNT_INVINCIBLE;
		}
		// Max keeps a longer period that is already running: with 40 steps left, SetInvincible(20)
		// keeps 40. A negative or omitted count takes the default from GameParam.
		mTimer = Mathf.Max (mTimer, count);
		SetNextState(STATE_INVINCIBLE);
	}
}
