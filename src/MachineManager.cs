/*
 * Builds player and enemy machines by copying template objects. Awake looks them up by name, hides
 * them and keeps them in a static list, so Awake must run before any Create call. Both public
 * calls go through Create. Create clones a template by index, sets its name and layer, shows it,
 * adds the shared components and tints every renderer. Each caller then adds its own control
 * script.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Builds the player's and the robots' machines from the scene's machine templates.
/// </summary>
public class MachineManager : MonoBehaviour {

	// GameData.ITEM_MACHINE順 (EnemyData.MODEL R00_ROBO..R04_ROBO)
	public static string[] mMachineObjectNames = new string[] {
		"Machine00",
		"Machine01",
		"Machine02",
		"Machine03",
		"Machine04",
	};

	// ITEM_COLOR A,B,C と敵の色
	public static Color[] mListColor = new Color[] {
		new Color( 1.0f, 1.0f, 1.0f ),
		new Color( 0.9f, 0.3f, 0.3f ),
		new Color( 0.3f, 0.4f, 0.9f ),
		new Color( 0.4f, 0.4f, 0.4f ),
	};

	public const string COLOR_PROPERTY = "_BodyColor";

	private static List<GameObject> mListObject = new List<GameObject>();

	void Awake() {
		mListObject.Clear();
		foreach( string name in mMachineObjectNames ) {
			GameObject obj = GameObject.Find( name );
			obj.SetActive( false );
			mListObject.Add( obj );
		}
	}

	public static GameObject CreatePlayer( int machine, int color, Vector3 pos ) {
		GameObject obj = Create( machine, color, "player", GameParam.LAYER.L09_PLAYER );
		obj.transform.position = pos;
		obj.AddComponent<PlayerControll>();
		return obj;
	}

	public static GameObject CreateEnemy( EnemyData.MODEL model, int color ) {
		// The model's offset from R00_ROBO is the template index. With the models in the order of
		// mMachineObjectNames, R02_ROBO gives 2, which is Machine02.
		GameObject obj = Create( model - EnemyData.MODEL.R00_ROBO, color, "enemy", GameParam.LAYER.L10_ENEMY );
		obj.AddComponent<EnemyControllBoss>();
		return obj;
	}

	private static GameObject Create( int machine, int color, string name, GameParam.LAYER layer ) {
		GameObject obj = Instantiate( mListObject[machine] ) as GameObject;
		obj.name = name;
		obj.layer = (int)layer;
		obj.SetActive( true );
		obj.AddComponent<AnimationManager>();
		obj.AddComponent<EffectControll>();
		obj.AddComponent<CharacterController>();
		foreach( Renderer renderer in obj.GetComponentsInChildren<Renderer>() ) {
			// material gives this renderer its own copy, so the template's color stays as it was.
			renderer.material.SetColor( COLOR_PROPERTY, mListColor[color] );
		}
		return obj;
	}
}
