/*
 * Keeps a static registry of spawned enemies. Awake loads EnemyData entries from a JSON resource
 * and hides the template models found by name. AssignEnemy clones or builds a model for an ID and
 * wires its controller to the player. Update removes enemies whose mIsDead flag is set, with
 * explosions, a sound, an item drop check and score updates. mObjectPlayer must be assigned before
 * AssignEnemy runs, and the data list is indexed by the ID enum, so the JSON entries must follow
 * the enum's order.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 敵管理.
/// </summary>
public class EnemyManager : MonoBehaviour {
	// Enemy data
	public static GameObject mObjectPlayer = null;
	public static List<EnemyData> mEnemyData = new List<EnemyData>();

	public enum ID {
		A00_BIT,
		A01_BIT,
		B00_TANK,
		B01_TANK,
		B02_TANK,
		C00_ROBOT,
		C01_ROBOT,
		C02_ROBOT,
		C03_ROBOT,
		C04_ROBOT,
		D00_ROBOT,
		D01_ROBOT,
		D02_ROBOT,
		D03_ROBOT,
		D04_ROBOT,
		E00_ROBOT,
		E01_ROBOT,
		E02_ROBOT,
		E03_ROBOT,
		E04_ROBOT,
	}

	// model objects
	public static string[] mEnemyObjectNames = new string[] {
		"Enemy00",
		"Enemy01",
		"Enemy05",
		"Enemy06",
		"Enemy07",
	};
	static List<GameObject> mListObject = new List<GameObject>();

	// instance prefab
	static List<GameObject> mPrefabEnemies = new List<GameObject>();

	/// <summary>
	/// Awake.
	/// </summary>
	void Awake() {
		// The lists are static and outlive this component, so enemies and templates from an
		// earlier load are destroyed first.
		ResetParam();

		// ---------------------
		// json 読み込み
		// ---------------------
		// Jsonファイル読み込み
		TextAsset txtAsst = Instantiate(Resources.Load("Editor/EnemyData")) as TextAsset;
		// Hashデータの作成
		var datas = JsonFx.Json.JsonReader.Deserialize<EnemyData[]>(txtAsst.text);
		// Clearing before AddRange keeps a second Awake from duplicating the entries.
		mEnemyData.Clear();
		mEnemyData.AddRange(datas);

		// ---------------------
		// 素材をHide状態に移して格納
		// ---------------------
		foreach(var name in mEnemyObjectNames) {
			GameObject obj = GameObject.Find (name);
			// Templates are parked at the origin and deactivated, so that only their clones
			// appear. Their index in this list is the mModelNo that AssignEnemy uses for tanks and
			// bits.
			obj.transform.position = new Vector3(0, 0, 0);
			obj.SetActive(false);
			mListObject.Add(obj);
		}
	}

	/// <summary>
	/// リセットパラメータ初期化.
	/// </summary>
	public static void ResetParam() {
		// 敵の削除
		for(int i=0; i<mPrefabEnemies.Count; i++) {
			if(mPrefabEnemies[i] != null) {
				Destroy(mPrefabEnemies[i]);
				mPrefabEnemies[i] = null;
			}
		}
		mPrefabEnemies.Clear();

		// 素材の削除
		for(int i=0; i<mListObject.Count; i++) {
			if(mListObject[i] != null) {
				Destroy(mListObject[i]);
				mListObject[i] = null;
			}
		}
		mListObject.Clear();
	}

	/// <summary>
	/// 更新処理.
	/// </summary>
	void Update () {
		// ---------------------
		// 生成されている敵管理
		// ---------------------
		for(int i=0; i<mPrefabEnemies.Count; i++) {
			EnemyControll enemy = mPrefabEnemies[i].GetComponent<EnemyControll>();
			if(enemy != null) {
				Debug.Log ("#####====1====####");
				if(enemy.mIsDead == true) {
					Debug.Log ("#####====2====####");
					Vector3 pos = mPrefabEnemies[i].transform.position;
					ParticleManager.Create(ParticleManager.ID.EXPLOSION_01, pos);
					ParticleManager.Create(ParticleManager.ID.EXPLOSION_02, pos);
					SoundManager.Play(SoundManager.SE.EXPLODE02, 1.0f);
					Destroy(mPrefabEnemies[i]);
					mPrefabEnemies.RemoveAt(i);

					// ---------
					// score
					// ---------
					ItemManager.CheckDrop(enemy.transform.position);

					// Every kill is counted. A kill where no hit with attack type NONE ever landed
					// also counts as a range kill.
					ScoreManager.AddKill();
					HudManager.UpdateLabelKillCount ();

					if(enemy.IsMeleed == false) {
						ScoreManager.AddRangeKill();
					}
				}
			}
		}
	}

	/// <summary>
	/// 敵の数を取得.
	/// </summary>
	public static int GetCountEnemy() {
		return mPrefabEnemies.Count;
	}

	/// <summary>
	/// 敵の生成.
	/// </summary>
	public static void AssignEnemy(ID id, Vector3 pos, Vector3 rot) {
		// The ID's numeric value indexes the loaded data. The entry's color is then forced to 3
		// before the model is built.
		EnemyData data = mEnemyData[(int)id];
		EnemyControll controll = null;
		GameObject prefab = null;
		// color override
		data.mColor = 3;
		
		// setup
		switch(data.mType) {
		case EnemyData.TYPE.TANK:
			prefab = Instantiate(mListObject[(int)data.mModelNo], pos, Quaternion.Euler(rot)) as GameObject;
			prefab.name = "enemy";
			prefab.SetActive(true);
			controll = prefab.AddComponent<EnemyControllTank>();
		break;
		case EnemyData.TYPE.BIT:
			prefab = Instantiate(mListObject[(int)data.mModelNo], pos, Quaternion.Euler(rot)) as GameObject;
			prefab.name = "enemy";
			prefab.SetActive(true);
			controll = prefab.AddComponent<EnemyControllBit>();
		break;
		case EnemyData.TYPE.ROBOT:
			// Robots come from MachineManager, and their existing EnemyControllBoss is looked up
			// rather than added.
			prefab = MachineManager.CreateEnemy(data.mModelNo, data.mColor);
			prefab.transform.position = pos;
			prefab.transform.eulerAngles = rot;
			controll = prefab.GetComponent<EnemyControllBoss>();
		break;
		}
		// setup controll
		controll.mAreaNo = 0;
		// Every spawn is tagged area 0, and ResetParam runs again so that name and life come from
		// the data just assigned.
		controll.mData = data;
		controll.mId = id;
		controll.mTargetObject = mObjectPlayer;
		controll.mTargetControll = mObjectPlayer.GetComponentInChildren<PlayerControll>();
		controll.ResetParam();

		// add list
		mPrefabEnemies.Add(prefab);
		Debug.Log("assgin enemy : " + pos + ", type : " + id);
	}

	public static void ResetEnemy(int CurrentAreaNo) {
		for(int i=0; i<mPrefabEnemies.Count; i++) {
			EnemyControll enemy = mPrefabEnemies[i].GetComponent<EnemyControll>();
			// Removes every enemy whose area number differs from the given one, stepping i back
			// after each removal so the next entry is not skipped. Because spawns are tagged 0,
			// any nonzero area clears them all.
			if(enemy != null && enemy.mAreaNo != CurrentAreaNo) {
				Destroy(mPrefabEnemies[i]);
				mPrefabEnemies.RemoveAt(i);
				i--;
			}
		}
		Debug.Log("reset enemy... count : " + mPrefabEnemies.Count);
	}
}
