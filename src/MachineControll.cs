using UnityEngine;

/// <summary>
/// Base of the player's and the enemies' machines.
/// </summary>
public abstract class MachineControll : StateObject {

	public float mLife;
	public float mLifeMax;
	public Vector3 mVector;
	public Vector3 mRotation;

	public CharacterController mControll;
	public AnimationManager mAnime;
	public EffectControll mEffectControll;
	public SwordControll mSword;

	/// <summary>Gathers the machine's components, adding those it lacks.</summary>
	public override void Wake() {
		mControll = GetComponent<CharacterController>();
		if( mControll == null ) {
			mControll = gameObject.AddComponent<CharacterController>();
		}
		mEffectControll = GetComponent<EffectControll>();
		if( mEffectControll == null ) {
			mEffectControll = gameObject.AddComponent<EffectControll>();
		}
		mEffectControll.mTransform = transform;
		mAnime = GetComponent<AnimationManager>();
	}

	/// <summary>Hangs the sword on the sword hand.</summary>
	public void SetupSword( int id, int layer ) {
		mSword = SwordManager.Create( id, layer );
		mSword.SetParent( mAnime.GetBone( AnimationManager.BONEID.HAND_R ) );
	}

	public GameParam.DIRECTION GetDirection() {
		return 0 < mRotation.y ? GameParam.DIRECTION.RIGHT : GameParam.DIRECTION.LEFT;
	}
}
