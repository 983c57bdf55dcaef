/*
 * Creates an empty object named after the ID at the given position and angles, and Unity destroys
 * it LIFE_TIME seconds later. The two-argument call uses no rotation.
 */
using UnityEngine;

/// <summary>
/// Short-lived effects; each removes itself after LIFE_TIME.
/// </summary>
public class ParticleManager {

	public enum ID {
		SPARK_00,
		SPARK_01,
		SPARK_04,
		SMOKE_05,
		EXPLOSION_01,
		EXPLOSION_02,
		EXPLOSION_03,
		WEAPON_FLASH_00,
		WEAPON_FLASH_01,
	}

	public const float LIFE_TIME = 1.0f;

	public static GameObject Create( ID id, Vector3 pos ) {
		return Create( id, pos, Vector3.zero );
	}

	public static GameObject Create( ID id, Vector3 pos, Vector3 rot ) {
		GameObject obj = new GameObject( id.ToString() );
		obj.transform.position = pos;
		obj.transform.eulerAngles = rot;
		Object.Destroy( obj, LIFE_TIME );
		return obj;
	}
}
