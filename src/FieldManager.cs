/*
 * Drives the scrolling background, the two arena areas and enemy wave spawning, all through static
 * state shared with other managers. Load resets progress and calls LoadChip, which gathers the
 * chip objects under StageBack, places two of them, and clones the ground and wall templates into
 * two areas. Each frame, Update recycles any chip the player has passed. UpdateArea queues a new
 * wave from GetEnemyOrder and moves the current area ahead. UpdateEnemyOrder spawns queued enemies
 * one per call, and IsEnemyOrderStop reports an exhausted wave or refills it in survival mode.
 */
using UnityEngine;
using System.Collections.Generic;


public class FieldManager : MonoBehaviour {

	/// <summary>
	/// Next background slot number. Each placed chip takes the current value and then increments
	/// it, so chips line up at rising multiples of CHIP_SIZE.
	/// </summary>
	public static int mOffset = 0;
	/// <summary>
	/// Index in mListObjChipBack of the most recently placed chip. It is used so the next pick
	/// differs from it.
	/// </summary>
	public static int mBgCurrentIndex = 0;
	public static List<GameObject> mListObjChipBack = new List<GameObject>();
	public static GameObject mObjectPlayer = null;
	public static List<EnemyManager.ID> mListEnemyOrder = new List<EnemyManager.ID>();

	public static GameObject mObjChipGround;
	public static GameObject mObjChipWall;
	private static List<BackGround> mListBack = new List<BackGround>();
	public static List<AreaControll> mListArea = new List<AreaControll>();

	/// <summary>
	/// Number of areas or survival waves started. It selects the FieldData.mList row, clamped to
	/// the last row.
	/// </summary>
	public static int mAreaProgress;

	// Use this for initialization
	void Start () {
		mOffset = 0;
	}
	
	// Update is called once per frame
	void Update ()
	{
		UpdateBackGround();
	}

	void UpdateBackGround()
	{
		for( int i=0; i<mListBack.Count; i++ )
		{
			// ステージチップ切り替え　プレイヤーの1チップ分後ろまでいくと、プレイヤーの先へ。
			float distance = mObjectPlayer.transform.position.x - mListBack[i].mObject.transform.position.x;

			// A chip is recycled once the player is more than one chip width past it. A chip at x
			// 0 moves when the player passes x 47.5.
			if( BackGround.CHIP_SIZE < distance )
			{
				GameObject chip = mListBack[i].mObject;
				
				// 再設置
				chip.transform.position = new Vector3(0, -1000, 2 );
				chip.SetActive(false);

				// Stepping to the next index keeps the new chip different from the latest placed
				// one, which is the chip still showing in the other slot. With three objects and
				// mBgCurrentIndex 2, a roll of 2 becomes 0.
				int index = Random.Range( 0, mListObjChipBack.Count );
				if( index == mBgCurrentIndex )
				{
					index = ( index + 1 ) % mListObjChipBack.Count;
				}
				mListBack[i].Setup( index, mOffset, mListObjChipBack[index] );
				mBgCurrentIndex = index;

				mOffset++;
			}
		}
	}

	/**
	 * @brief	エネミーの湧き順序を設定する
	 */
	public static List<EnemyManager.ID> GetEnemyOrder()
	{
		List<EnemyManager.ID> listId = new List<EnemyManager.ID>();

		// Later areas stay on the last row. With 13 rows, mAreaProgress 20 uses row 12.
		int indexArea = Mathf.Min( mAreaProgress, FieldData.mList.Length - 1 );

		Debug.Log("area level : " + mAreaProgress + " : " + indexArea );

		// Each of the GameParam.AREA_ENEMY_NUM IDs is drawn independently, so duplicates are
		// allowed.
		for( int i = 0; i<GameParam.AREA_ENEMY_NUM; i++ )
		{
			EnemyManager.ID id = FieldData.GetIdRandom(indexArea);

			listId.Add(id);
		}

		return listId;
	}
	
	/// <summary>
	/// Spawns at most one queued enemy per call, and only while the live count is under
	/// MAX_ENEMY_IN_AREA, so a wave trickles in over repeated calls.
	/// </summary>
	public static void UpdateEnemyOrder( Vector3 posArea )
	{
		if( EnemyManager.GetCountEnemy() < GameParam.MAX_ENEMY_IN_AREA && 0 < mListEnemyOrder.Count )
		{
			Vector3 spawnPos = Vector3.zero;
			Vector3[] listSpawnPosOffset =
			{
				new Vector3(-7, 0.5f, 1 ), 
				new Vector3(-7, 0.5f, -1 ),
				new Vector3(7, 0.5f, 1 ),
				new Vector3(7, 0.5f, -1 ),
			};

			// The spawn corner cycles with the remaining queue length. With 5 left, 5 % 4 = 1
			// picks (-7, 0.5, -1) from posArea, and the next call, with 4 left, picks index 0.
			int idxSpawnPos = mListEnemyOrder.Count % listSpawnPosOffset.Length;
			spawnPos = posArea + listSpawnPosOffset[idxSpawnPos];

			EnemyManager.AssignEnemy( mListEnemyOrder[0], spawnPos, new Vector3(0, 0, 0) );

			// Taking from the front keeps spawn order equal to the order GetEnemyOrder produced.
			mListEnemyOrder.RemoveAt(0);
		}
	}

	/**
	 * 敵湧き出しを止めるか
	 */
	public static bool IsEnemyOrderStop()
	{
		// 生き残りモードだったら、止めない。
		if( mListEnemyOrder.Count == 0 && EnemyManager.GetCountEnemy() == 0 )
		{
			if( GameParam.IsSurvivalMode() )
			{
				mListEnemyOrder = GetEnemyOrder();
				// The refill uses the stage before this increment, so the following refill draws
				// from the next row.
				mAreaProgress ++;

				return false;
			}
			return true;
		}

		return false;
	}
	
	public static void UpdateArea( Vector3 position )
	{
		// 初回ならチュートリアル開始
		if( !GameData.IsFirstPlay() )
		{
			Debug.Log("action tutorial start");

			TutorialManager.Setup( TutorialManager.STEP.ATTACK, 1f );

			GameData.SetFirstPlay(true);
		}

		mListEnemyOrder.Clear();
		mListEnemyOrder = GetEnemyOrder();

		// 次のエリアのロケーション決定
		foreach(AreaControll area in mListArea )
		{
			if( area.GetState() == AreaControll.STATE.CURRENT )
			{
				// Moving the current area forward by twice its size leapfrogs it over the other
				// area. With areas at x 0 and 20 and size 20, the area at 0 moves to 40 and
				// becomes NEXT.
				area.mPosition.x += area.mSizeArea * 2;
				area.SetNextState( AreaControll.STATE.NEXT );
			}
		}

		mAreaProgress ++;
		// Outside survival mode, the weather advances on every second area: progress 2, 4, 6 and
		// so on.
		if( !GameParam.IsSurvivalMode() && mAreaProgress % 2 == 0 )
		{
			WeatherManager.NextWeather();
		}
	}

	public static void Load()
	{
		// EnemyManager copies the player reference here, so RegisterPlayer has to run before Load.
		EnemyManager.mObjectPlayer = FieldManager.mObjectPlayer;
		// mAreaProgress and the wave order reset here but mOffset does not, so a second Load keeps
		// placing chips further along.
		mAreaProgress = 0;
		mListEnemyOrder.Clear();

		// Area & Gate.
		LoadChip();
	}


	public static void LoadChip()
	{
		Vector3 chipPos = new Vector3(0f, 0f, 0f );

		// BG Chip
		GameObject objStageBack = GameObject.Find("StageBack");
		Transform trsBack = objStageBack.GetComponent<Transform>();
		mListObjChipBack.Clear();
		// Every direct child of StageBack becomes a chip candidate, parked and inactive. The two
		// slots below use indexes 0 and 1, so StageBack needs at least two children.
		foreach( Transform trs in trsBack )
		{
			mListObjChipBack.Add( trs.gameObject );

			// 再設置
			trs.position = new Vector3(0, -1000, 0 );
			trs.gameObject.SetActive(false);
		}

		mObjChipGround = GameObject.Find("StageGround");
		mObjChipGround.SetActive(true);
		mObjChipWall = GameObject.Find("StageWall");
		// The ground and wall objects act as templates for CreateArea. The wall is deactivated
		// before it is cloned, and Instantiate keeps that active state on the gate copies.
		mObjChipWall.SetActive(false);

		// Setup Background
		mListBack.Clear();
		BackGround back = new BackGround();
		back.Setup(0, mOffset, mListObjChipBack[0] );
		mListBack.Add(back);
		mOffset++;

		// Marking slot 1 as the latest placed makes the first recycle avoid object 1.
		mBgCurrentIndex = 1;
		BackGround back2 = new BackGround();
		back2.Setup(mBgCurrentIndex, mOffset, mListObjChipBack[mBgCurrentIndex] );
		mListBack.Add(back2);
		mOffset++;

		// Setup Area
		mListArea.Clear();
		// Areas sit 20 apart, matching mSizeArea, so UpdateArea's jump of twice the size keeps
		// them alternating.
		mListArea.Add( CreateArea( "Area00", new Vector3(0f, 0f, 0f)) );
		mListArea.Add( CreateArea( "Area01", new Vector3(20f, 0f, 0f)) );

		mListArea[0].SetNextState(AreaControll.STATE.CURRENT);
		mListArea[1].SetNextState(AreaControll.STATE.NEXT );

		// 進むべき方向を知らせる矢印を表示する (生き残りモードでは最初のエリアのゲートが開かない)
		if( !GameParam.IsSurvivalMode() )
		{
			HudManager.mGuideArrow.SetNextState( ControllGuideArrow.STATE.ACTIVE );
		}
	}

	static AreaControll CreateArea( string name, Vector3 pos )
	{
		// Create Default Area
		GameObject objArea = Instantiate( mObjChipGround ) as GameObject;
		objArea.name = name;

		AreaControll area = objArea.AddComponent<AreaControll>();
		area.mPosition = pos;
		area.mSizeArea = 20f;
		
		// 生成エリアの初期化
		area.mObjectArea = objArea;
		area.mObjectArea.name = name;
		area.mObjectArea.transform.position = pos;

		// ゲートＡ
		area.mObjectGateA = Instantiate( mObjChipWall ) as GameObject;
		
		area.mObjectGateA.transform.parent = area.mObjectArea.transform;
		area.mObjectGateA.transform.position = new Vector3( pos.x - 5f, pos.y, pos.z );

		// ゲートＢ
		area.mObjectGateB = Instantiate( mObjChipWall ) as GameObject;
		
		area.mObjectGateB.transform.parent = area.mObjectArea.transform;
		area.mObjectGateB.transform.position = new Vector3( pos.x + 5f, pos.y, pos.z );

		return area;
	}

	/**
	 * @brief	プレイヤーの登録
	 */
	public static void RegisterPlayer( GameObject obj )
	{
		mObjectPlayer = obj;
	}
}
