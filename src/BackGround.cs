/*
 * Holds the enemy pools for each area stage and the record for one scrolling background chip.
 * FieldData.mList is a table of enemy ID pools indexed by area stage. GetIdRandom picks one ID
 * uniformly from the pool at a given stage, and FieldManager clamps the stage to the table's last
 * row before calling it. BackGround pairs a scene object with the list index it came from, and
 * Setup turns that object on and lines it up along x.
 */
using UnityEngine;

public class FieldData
{
	public static EnemyManager.ID[][] mList =
	{
		// 序盤
		new EnemyManager.ID[]{EnemyManager.ID.A00_BIT, 		EnemyManager.ID.C00_ROBOT, 	EnemyManager.ID.C01_ROBOT},
		// 序盤 後半
		new EnemyManager.ID[]{EnemyManager.ID.B00_TANK, 	EnemyManager.ID.C00_ROBOT, 	EnemyManager.ID.C01_ROBOT, 		EnemyManager.ID.C02_ROBOT},
		// 序盤 終わり
		new EnemyManager.ID[]{EnemyManager.ID.B00_TANK, 	EnemyManager.ID.C02_ROBOT, 	EnemyManager.ID.C03_ROBOT, 		EnemyManager.ID.C04_ROBOT},
		// 中盤
		new EnemyManager.ID[]{EnemyManager.ID.B00_TANK, 	EnemyManager.ID.A01_BIT, 	EnemyManager.ID.C02_ROBOT, 		EnemyManager.ID.C03_ROBOT,	EnemyManager.ID.C04_ROBOT,	EnemyManager.ID.D00_ROBOT,	EnemyManager.ID.D01_ROBOT},
		// 中盤 後半
		new EnemyManager.ID[]{EnemyManager.ID.B01_TANK, 	EnemyManager.ID.B02_TANK, 	EnemyManager.ID.C03_ROBOT,		EnemyManager.ID.C04_ROBOT,	EnemyManager.ID.D01_ROBOT,	EnemyManager.ID.D02_ROBOT},
		// 中盤
		new EnemyManager.ID[]{EnemyManager.ID.A01_BIT, 		EnemyManager.ID.B02_TANK, 	EnemyManager.ID.D02_ROBOT,		EnemyManager.ID.D03_ROBOT,	EnemyManager.ID.D04_ROBOT},
		// 中盤
		new EnemyManager.ID[]{EnemyManager.ID.A01_BIT, 		EnemyManager.ID.B00_TANK, 	EnemyManager.ID.D01_ROBOT, 		EnemyManager.ID.D03_ROBOT},
		// 中盤
		new EnemyManager.ID[]{EnemyManager.ID.B02_TANK, 	EnemyManager.ID.B00_TANK, 	EnemyManager.ID.D01_ROBOT, 		EnemyManager.ID.D02_ROBOT,	EnemyManager.ID.D03_ROBOT},
		// 終盤
		new EnemyManager.ID[]{EnemyManager.ID.A01_BIT, 		EnemyManager.ID.B00_TANK, 	EnemyManager.ID.D02_ROBOT, 		EnemyManager.ID.D03_ROBOT,	EnemyManager.ID.D04_ROBOT},
		// 終盤 後半
		new EnemyManager.ID[]{EnemyManager.ID.B01_TANK, 	EnemyManager.ID.D01_ROBOT, 	EnemyManager.ID.D02_ROBOT,		EnemyManager.ID.D03_ROBOT,	EnemyManager.ID.E00_ROBOT},
		// 終盤
		new EnemyManager.ID[]{EnemyManager.ID.A01_BIT, 		EnemyManager.ID.B00_TANK, 	EnemyManager.ID.B01_TANK, 		EnemyManager.ID.B02_TANK,	EnemyManager.ID.D02_ROBOT,	EnemyManager.ID.E00_ROBOT,	EnemyManager.ID.E01_ROBOT},
		// 終盤
		new EnemyManager.ID[]{EnemyManager.ID.A01_BIT, 		EnemyManager.ID.B01_TANK, 	EnemyManager.ID.E00_ROBOT, 		EnemyManager.ID.E03_ROBOT,	EnemyManager.ID.E04_ROBOT},
		// 終盤 終わり
		new EnemyManager.ID[]{EnemyManager.ID.A01_BIT, 		EnemyManager.ID.B02_TANK, 	EnemyManager.ID.E02_ROBOT, 		EnemyManager.ID.E03_ROBOT,	EnemyManager.ID.E04_ROBOT},
	};

	/// <summary>
	/// indexArea must lie in 0 to mList.Length - 1. Every row is non-empty, so there is always
	/// something to pick. Integer Random.Range excludes its upper bound, so a 4-entry row yields an
	/// index from 0 to 3.
	/// </summary>
	public static EnemyManager.ID GetIdRandom(int indexArea)
	{
		EnemyManager.ID[] id = mList[indexArea];

		int index = UnityEngine.Random.Range(0, id.Length);

		return id[index];
	}
}


public class BackGround
{
	/// <summary>
	/// Width of one background chip in world units along x. FieldManager recycles a chip once the
	/// player is more than this far past it.
	/// </summary>
	public const float CHIP_SIZE = 47.5f;
	public GameObject mObject;
	public int mIndex;
	public Vector3 mPosition;

	public BackGround()
	{

	}

	public void Setup(int index, int offset, GameObject obj)
	{
		mIndex = index;
		mObject = obj;
		mObject.SetActive(true);
		// offset is a running slot number, so offset 3 places the chip at x = 142.5. Depth is
		// fixed at z 2.
		mObject.transform.position = new Vector3(CHIP_SIZE * offset, 0, 2 );
	}
}
