using UnityEngine;

/// <summary>
/// One hit: its damage, how it was dealt and what it does to the target.
/// </summary>
public class DamageData {

	public enum TYPE_ATTACK {
		NONE,		// 近接
		RANGE,		// 射撃
	}

	public enum TYPE_DAMAGE {
		NORMAL,
		BLOWN,		// 吹き飛び
	}

	public float mDamage;
	public TYPE_ATTACK mTypeAttack;
	public TYPE_DAMAGE mTypeDamage;
	public SoundManager.SE mSe;

	public DamageData( float damage, TYPE_ATTACK typeAttack, TYPE_DAMAGE typeDamage, SoundManager.SE se ) {
		mDamage = damage;
		mTypeAttack = typeAttack;
		mTypeDamage = typeDamage;
		mSe = se;
	}
}
