using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;

/// <summary>
/// A machine's motions from Editor/AnimationData: a motion lasts mFrameCount ticks (0 loops) and
/// goes on to mAnimationNext. Attack motions carry the damage of their hit in mAttack.
/// </summary>
public class AnimationManager : MonoBehaviour {

	public enum ID {
		IDLE,
		WALK,
		DAMAGE,
		BLOWN,
		DOWN,
		DOWN_BOUND,
		DOWN_IDLE,
		DOWN_WAKE,
		GUARD,
		SHOT,
		ATTACK_00,
		ATTACK_01,
		ATTACK_02,
		ATTACK_03,
		ATTACK_04,
	}

	// ボーン(子オブジェクト名)
	public enum BONEID {
		SPINE,
		HAND_R,		// 剣の手
		HAND_L,		// 銃の手
	}

	// 攻撃モーションの基本ダメージ
	public const float ATTACK_DAMAGE = 10.0f;

	private static List<AnimationData> mAnimationData;

	private ID mId = ID.IDLE;
	private float mFrame;
	public DamageData mAttack;

	void Awake() {
		if( mAnimationData == null ) {
			TextAsset json = Resources.Load( AnimationData.PATH_RESOURCE ) as TextAsset;
			mAnimationData = new List<AnimationData>( JsonReader.Deserialize<AnimationData[]>( json.text ) );
		}
	}

	void FixedUpdate() {
		mFrame += 1;
		AnimationData data = mAnimationData[(int)mId];
		if( 0 < data.mFrameCount && data.mFrameCount <= mFrame ) {
			PlayAnime( data.mAnimationNext, data.mCompletionNext );
		}
	}

	public Transform GetBone( BONEID id ) {
		foreach( Transform bone in GetComponentsInChildren<Transform>() ) {
			if( bone.name == id.ToString() ) {
				return bone;
			}
		}
		return transform;
	}

	/// <summary>Starts the motion from its first frame; the blend time is not shown.</summary>
	public void PlayAnime( ID id, float blend ) {
		mId = id;
		mFrame = 0;
		if( IsAttackMotion() ) {
			// 最後の攻撃モーションは吹き飛ばす
			DamageData.TYPE_DAMAGE typeDamage = id == ID.ATTACK_04 ? DamageData.TYPE_DAMAGE.BLOWN : DamageData.TYPE_DAMAGE.NORMAL;
			mAttack = new DamageData( ATTACK_DAMAGE, DamageData.TYPE_ATTACK.NONE, typeDamage, SoundManager.SE.HIT_03 );
		}
	}

	public bool IsPlay( ID id ) {
		return mId == id;
	}

	public bool IsAction() {
		return mAnimationData[(int)mId].mIsAction;
	}

	public bool IsAttackMotion() {
		return ID.ATTACK_00 <= mId;
	}

	/// <summary>The middle third of an attack motion hits.</summary>
	public bool IsAttackFrame() {
		float count = mAnimationData[(int)mId].mFrameCount;
		return IsAttackMotion() && count / 3 <= mFrame && mFrame < count * 2 / 3;
	}
}
