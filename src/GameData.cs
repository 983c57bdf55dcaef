/*
 * Keeps the player's persistent profile in static fields: scores, kill counts, coins, owned items,
 * equipped parts and colors, tutorial and invite state. Init must run once to call Load, which
 * grants the starting machine, arms and colors, then reads saved values over them from
 * PlayerPrefs. Save writes the same keys back, but only after Init. Counters clamp through setters
 * into ranges from 0 to GameParam limits. Purchases deduct coins through AddCoin and record
 * ownership with SetItemData, and GetItemData reads those same lists by ITEM_TYPE.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GameData
{
	private static bool mIsBoot = false;
	/// <summary>
	/// Saved as first_play. FieldManager starts the tutorial while this is false, then sets it
	/// true.
	/// </summary>
	private static bool mIsFirstPlay = false;

	private static int mProgressTutorial = 0;

	public static int mRestoreCheck;//继续游戏按钮检测
	public static int mCoinCount;//W继续游戏以金币返回，金币数
	public static int mCoin = 0;
	public static int mNowCoin;//当前金币
	public static int bStartUpCount;//游戏启动计数
	public static int bLifeCount;//生命计数

	private static int mEquipmentMachine = 0;
	private static int mEquipmentArmL = 0;
	private static int mEquipmentArmR = 0;
	// 機体色
	private static List<int> mListEquipmentColor = new List<int>(new int[(int)ITEM_MACHINE.COUNT] );

	// 所持アイテムリスト
	private static List<int> mListItemMachine = new List<int>(new int[(int)ITEM_MACHINE.COUNT] );
	/// <summary>
	/// For each machine, a bit mask of owned colors, where bit n set means color n is owned. Load
	/// sets bit 0 for every machine.
	/// </summary>
	private static List<int> mListItemColor = new List<int>(new int[(int)ITEM_MACHINE.COUNT] );
	/// <summary>
	/// Per left arm: 0 means not owned, 1 means owned, and higher values come from
	/// TryPurchaseLevelup. GetWeaponLevel reads these.
	/// </summary>
	private static List<int> mListItemArmL = new List<int>(new int[(int)ITEM_ARM_L.COUNT] );
	private static List<int> mListItemArmR = new List<int>(new int[(int)ITEM_ARM_R.COUNT] );
	// 所持消費,PowerUpアイテム
	private static List<int> mListItemPowerup = new List<int>(new int[(int)ITEM_POWERUP.COUNT] );
	/// <summary>
	/// Number of each consumable held. TryPurchaseItem raises it up to MAX_ITEM_NUM, and
	/// UseItemConsume lowers it.
	/// </summary>
	private static List<int> mListItemConsume = new List<int>(new int[(int)ITEM_CONSUME.COUNT] );

	// ゲームモードのベストスコア
	private static int mScoreBestGame = 0;
	private static int mKillCountBestGame = 0;
	private static int mPlayCount = 0;

	// 累計スコア
	private static int mScoreTotal = 0;
	private static int mKillCountTotal = 0;

	// 生き残りモードのベストスコア
	private static int mScoreBestSurvival = 0;
	private static int mKillCountBestSurvival = 0;

	/*
	 * ゲッター　セッター
	 */
	public static bool IsFirstPlay()
	{
		return mIsFirstPlay;
	}

	public static void SetFirstPlay( bool isFirstPlay )
	{
		mIsFirstPlay = isFirstPlay;
	}

	public static void SetProgressTutorial( int progress )
	{
		mProgressTutorial = progress;
	}

	public static int GetProgressTutorial()
	{
		return mProgressTutorial;
	}

	public static int GetPlayCount()
	{
		return mPlayCount;
	}

	public static void SetPlayCount( int count )
	{
		mPlayCount = count;
		// Clamped to 0 through MAX_PLAY_COUNT, so AddPlayCount stops growing at the cap.
		mPlayCount = Math.Min( mPlayCount, GameParam.MAX_PLAY_COUNT );
		mPlayCount = Math.Max( 0, mPlayCount );
	}

	public static void AddPlayCount()
	{
		SetPlayCount( mPlayCount + 1 );
	}

	public static void AddScoreTotal( int score )
	{
		// A negative score subtracts, and the clamp keeps the total from 0 up to MAX_SCORE.
		mScoreTotal = mScoreTotal + score;
		mScoreTotal = Math.Min( mScoreTotal, GameParam.MAX_SCORE );
		mScoreTotal = Math.Max( 0, mScoreTotal );
	}

	public static int GetScoreTotal()
	{
		return mScoreTotal;
	}

	public static int GetKillCountTotal()
	{
		return mKillCountTotal;
	}

	public static void SetKillCountTotal( int count )
	{
		mKillCountTotal = count;
		mKillCountTotal = Math.Min( mKillCountTotal, GameParam.MAX_ENEMY_KILL );
		mKillCountTotal = Math.Max( 0, mKillCountTotal );
	}

	public static void AddKillCountTotal( int count )
	{
		SetKillCountTotal( mKillCountTotal + count );
	}

	public static void UpdateScoreBestGame( int score )
	{
		// Only a higher score replaces the best, and the clamp then holds it within 0 to
		// MAX_SCORE. The other best-value updaters below follow the same pattern.
		if( mScoreBestGame < score )
		{
			mScoreBestGame = score;
			mScoreBestGame = Math.Min( mScoreBestGame, GameParam.MAX_SCORE );
			mScoreBestGame = Math.Max( 0, mScoreBestGame );
		}
	}

	public static int GetScoreBestGame()
	{
		return mScoreBestGame;
	}

	public static void UpdateKillCountBestGame( int killcount )
	{
		if( mKillCountBestGame < killcount )
		{
			mKillCountBestGame = killcount;
			mKillCountBestGame = Math.Min( mKillCountBestGame, GameParam.MAX_ENEMY_KILL );
			mKillCountBestGame = Math.Max( 0, mKillCountBestGame );
		}
	}

	public static int GetKillCountBestGame()
	{
		return mKillCountBestGame;
	}

	public static void UpdateScoreBestSurvival( int score )
	{
		if( mScoreBestSurvival < score )
		{
			mScoreBestSurvival = score;
			mScoreBestSurvival = Math.Min( mScoreBestSurvival, GameParam.MAX_SCORE );
			mScoreBestSurvival = Math.Max( 0, mScoreBestSurvival );
		}
	}

	public static int GetScoreBestSurvival()
	{
		return mScoreBestSurvival;
	}

	public static void UpdateKillCountBestSurvival( int killcount )
	{
		if( mKillCountBestSurvival < killcount )
		{
			mKillCountBestSurvival = killcount;
			mKillCountBestSurvival = Math.Min( mKillCountBestSurvival, GameParam.MAX_ENEMY_KILL );
			mKillCountBestSurvival = Math.Max( 0, mKillCountBestSurvival );
		}
	}

	public static int GetKillCountBestSurvival()
	{
		return mKillCountBestSurvival;
	}

	public static int GetCoin()
	{
		return mCoin;
	}

	public static void SetCoin( int coin )
	{
		// Every coin change passes through here, so AddCoin(-50) with 30 coins leaves 0, not -20.
		mCoin = coin;
		mCoin = Math.Min( mCoin, GameParam.MAX_COIN );
		mCoin = Math.Max( 0, mCoin );
	}

	/**
	 * @brief	コイン量を加算する
	 * @arg	coin	加算するコイン量 負の値を指定すると減算する
	 */
	public static void AddCoin( int coin )
	{
		SetCoin( mCoin + coin );
	}

	/**
	 * @brief	継続フラグを立てる
	 */
	public static void AddRestoreCount( int count )
	{
		// The flag becomes 1 whatever count is passed, and SubRestoreCount sets it back to 0. It
		// is saved as restore_check.
		mRestoreCheck = 1;
	}

	public static void SubRestoreCount( int count )
	{
		mRestoreCheck = 0;
	}
	
	public static int machine
	{
		get{ return mEquipmentMachine; }
		set{ mEquipmentMachine = value; }
	}

	public static int armL
	{
		get{ return mEquipmentArmL; }
		set{ mEquipmentArmL = value; }
	}

	public static int armR
	{
		get{ return mEquipmentArmR; }
		set{ mEquipmentArmR = value; }
	}
	
	/// <summary>
	/// Each item enum ends with COUNT, which sizes the matching list in this class, so new members
	/// belong before COUNT.
	/// </summary>
	public enum ITEM_MACHINE
	{
		M00_GENERAL,
		M01_PHANTOM,
		M02_ELEPHANT,
		M03_HAWK,
		M04_GUARDIAN,

		COUNT,
	}
	public enum ITEM_COLOR
	{
		A,
		B,
		C,

		COUNT,
	};
	
	public enum ITEM_ARM_L
	{
		L00_GATRING,
		L01_GATRINGTWIN,
		L02_SHOTGUN,
		L03_GRENADE,
		L04_RAILGIN,

		COUNT,
	}
	
	public enum ITEM_ARM_R
	{
		R00_KNUCKLE,
		R01_SPIKING_KNUCKLE,
		R02_CLAW,
		R03_DRILL,
		R04_CHAINSAW,

		COUNT,
	}
	
	public enum ITEM_POWERUP
	{
		C00_HYPER_ARMOR,

		COUNT,
	}
	public enum ITEM_CONSUME
	{
		C00_COIN_DOUBLER,
		C01_ITEMDROP_LV_UP,
		C02_STOPPING_POWER,
		C03_RESURRECTION,

		COUNT,
	}
	public enum ITEM_COIN
	{
		C00_COIN_100,
		C01_COIN_300,
		C02_COIN_500,

		COUNT,
	}
	public enum ITEM_TYPE
	{
		MACHINE,
		ARM_L,
		ARM_R,
		POWERUP,
		CONSUME,
		COIN,
		COLOR,
	};
	public enum LEVEL
	{
		L00,
		L01,
		L02,
		L03,
		L04,

		COUNT,
	}

	/**
	 * @brief	アイテムのデータをセットする
	 * @arg		type	アイテムタイプ
	 * @arg		index	アイテムID
	 * @arg		param	データ―
	 * @return	なし
	 */
	public static void SetItemData( ITEM_TYPE type, int index, int param )
	{
		// COIN has no case, so setting it changes nothing. An index past a list's size throws from
		// the List indexer.
		switch( type )
		{
		case ITEM_TYPE.MACHINE:
			mListItemMachine[index] = param;
			break;
		case ITEM_TYPE.ARM_L:
			mListItemArmL[index] = param;
			break;
		case ITEM_TYPE.ARM_R:
			mListItemArmR[index] = param;
			break;
		case ITEM_TYPE.POWERUP:
			mListItemPowerup[index] = param;
			break;
		case ITEM_TYPE.CONSUME:
			mListItemConsume[index] = param;
			break;
		case ITEM_TYPE.COLOR:
			// Colors add a bit rather than overwrite. param is masked to 0 through 31 so the shift
			// fits an int. Buying color 2 on a mask of 1 gives 1 | 4 = 5.
			mListItemColor[index] = mListItemColor[index] | (1 << (param & 31) );	// ビットフラグを立てる
			break;
		}
	}
	public static int GetItemData( ITEM_TYPE type, int index )
	{
		switch( type )
		{
		case ITEM_TYPE.MACHINE:
			return mListItemMachine[index];
		case ITEM_TYPE.ARM_L:
			return mListItemArmL[index];
		case ITEM_TYPE.ARM_R:
			return mListItemArmR[index];
		case ITEM_TYPE.POWERUP:
			return mListItemPowerup[index];
		case ITEM_TYPE.CONSUME:
			return mListItemConsume[index];
		// Coins keep no stored ownership, so COIN reads 0. A type with no case reaches the -1
		// below.
		case ITEM_TYPE.COIN:
			return 0;
		case ITEM_TYPE.COLOR:
			return mListItemColor[index];
		}

		return -1;
	}

	public static LEVEL GetWeaponLevel( int index )
	{
		// Only left arms are read. A stored 0 (not owned) and a stored 1 both give L00, and 3
		// gives L02. TryPurchaseLevelup stops at 5, which maps to L04.
		int data = GetItemData( ITEM_TYPE.ARM_L, index );
		LEVEL lv = LEVEL.L00;
		if( 0 < data )
		{
			lv = (LEVEL)( data - 1 );
		}

		return lv;
	}

	/**
	 * @brief	装備しているアイテムを設定する
	 * @arg		type	アイテムタイプ
	 * @arg		index	アイテムID
	 * @return	なし
	 */
	public static void SetEquipment( ITEM_TYPE type, int index )
	{
		switch( type )
		{
		case ITEM_TYPE.MACHINE:
			mEquipmentMachine = index;
			break;
		case ITEM_TYPE.ARM_L:
			mEquipmentArmL = index;
			break;
		case ITEM_TYPE.ARM_R:
			mEquipmentArmR = index;
			break;
		}
	}

	/**
	 * @brief	装備しているアイテムをゲットする
	 * @arg		type	アイテムタイプ
	 * @return	アイテムID
	 */
	public static int GetEquipment( ITEM_TYPE type )
	{
		// Starts at 0, so types other than MACHINE, ARM_L and ARM_R report index 0. SetEquipment
		// ignores those types.
		int index = 0;
		switch( type )
		{
		case ITEM_TYPE.MACHINE:
			index = mEquipmentMachine;
			break;
		case ITEM_TYPE.ARM_L:
			index = mEquipmentArmL;
			break;
		case ITEM_TYPE.ARM_R:
			index = mEquipmentArmR;
			break;
		}

		return index;
	}

	/**
	 * @brief	装備している機体の色をセットする
	 * @arg		index	アイテムID
	 * @arg		color	機体の色
	 */
	public static void SetEquipmentColor( int index, int color )
	{
		// index is a machine ID, and the value is the equipped color number, saved as
		// equipment_color.
		mListEquipmentColor[index] = color;
	}

	/**
	 * @brief	装備している機体の色をゲットする
	 * @arg		index	アイテムID
	 * @return	機体の色
	 */
	public static int GetEquipmentColor( int index )
	{
		return mListEquipmentColor[index];
	}

	/**
	 * @brief	機体色を購入する
	 * @arg		index	購入する機体のインデックス
	 * @arg		color	色ID
	 * @arg		coin	支払金額
	 * @return	true		購入成功
	 * @return	false		購入失敗
	 */
	public static bool TryPurchaseColor( int index, int color, int coin )
	{
		// An owned color is refused without charging. Otherwise payment needs coin ≤ mCoin, after
		// which AddCoin deducts it and SetItemData sets the color bit.
		if( !IsPurchaseMachineColor( index, color ) )
		{
			if( coin <= mCoin )
			{
				// コインの減算
				AddCoin( -coin );

				// 購入したアイテムのステータスを設定
				SetItemData( ITEM_TYPE.COLOR, index, color );

				return true;
			}
		}

		return false;
	}

	/**
	 * @brief	指定のアイテムを購入する
	 * @return	true		購入成功
	 * @return	false		購入失敗
	 */
	public static bool TryPurchaseItem( ITEM_TYPE type, int index, int coin )
	{
		int lv = GetItemData( type, index );

		switch( type )
		{
			case ITEM_TYPE.MACHINE:
			case ITEM_TYPE.ARM_L:
			case ITEM_TYPE.ARM_R:
			case ITEM_TYPE.POWERUP:
				// Permanent items can be bought only while their stored value is 0, and buying
				// sets it to 1. A second purchase returns false and costs nothing.
				if( lv == 0 )
				{
					if( coin <= mCoin )
					{
						// コインの減算
						AddCoin( -coin );
						
						// 購入したアイテムのステータスを設定
						SetItemData( type, index, 1 );

						return true;
					}
				}
				break;
			case ITEM_TYPE.CONSUME:
				// Consumables stack by one per purchase. Once the held count reaches MAX_ITEM_NUM,
				// further buys fail without charging.
				if( lv < GameParam.MAX_ITEM_NUM )
				{
					if( coin <= mCoin )
					{
						// コインの減算
						AddCoin( -coin );

						// 購入したアイテムのステータスを設定
						SetItemData( type, index, lv + 1 );

						return true;
					}
				}
				break;
		}

		// COIN and COLOR reach here as false. Colors are bought through TryPurchaseColor.
		return false;
	}
	
	/**
	 * @brief	指定のアイテムをレベルアップさせる
	 * @return	true		成功
	 * @return	false		失敗
	 */
	public static bool TryPurchaseLevelup( ITEM_TYPE type, int index, int coin )
	{
		int lv = GetItemData( type, index );

		// The stored value climbs by one per call while below 5. A value of 4 becomes 5, and the
		// next call returns false without charging.
		if( lv < 5 )
		{
			if( coin <= mCoin )
			{
				// コインの減算
				AddCoin( -coin );

				// アイテムのステータスを設定
				SetItemData( type, index, lv + 1 );

				return true;
			}
		}

		return false;
	}
	
	/**
	 * @brief	アイテムの機体色が購入済みかチェック
	 * @return	true	所持している
	 * @return	false	所持していない
	 */
	public static bool IsPurchaseMachineColor( int index, int color )
	{
		int bit = mListItemColor[index];
		// Color 2 gives mask 4. With owned bits 5 (colors 0 and 2) the check is true, and with 1
		// it is false.
		int value = 1 << color;

		return ( (bit & value) == value );
	}

	public static bool UseItemConsume( ITEM_CONSUME id )
	{
		int idx = (int)id;
		// Spends only when at least one is held. A false result leaves the count unchanged.
		if( 0 < mListItemConsume[idx] )
		{
			mListItemConsume[idx] --;
			return true;
		}
		else
		{
			return false;
		}
	}

	private static string mInviteMACAddress;
	private static string mInviteCode;
	private static int mRegisteredCode;

	public static string GetInviteMACAddress()
	{
		return mInviteMACAddress;
	}

	public static void SetInviteMACAddress( string macAddress )
	{
		mInviteMACAddress = macAddress;
	}

	public static string GetInviteCode()
	{
		return mInviteCode;
	}

	public static void SetInviteCode( string code )
	{
		mInviteCode = code;
	}
	 
	public static bool IsRegisteredCode()
	{
		// Stored as 0 or 1 so it can be saved with PlayerPrefs.SetInt.
		if( mRegisteredCode == 1 )
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	public static void SetRegisteredCode( bool registered )
	{
		if( registered )
		{
			mRegisteredCode = 1;
		}
		else
		{
			mRegisteredCode = 0;
		}
	}

	public static bool IsFristPlay()
	{
		return true;
	}

	public static bool IsBoot()
	{
		return mIsBoot;
	}

	public static void Init()
	{
		// Load runs once per process. A repeated Init only logs a warning, so values are not read
		// from PlayerPrefs again.
		if( !mIsBoot )
		{
			Load();
			mIsBoot = true;
		}
		else
		{
			Debug.LogWarning( "gamedata:init function was called twice" );
		}
	}

	public static void Save()
	{
		// Refusing to save before Init keeps unloaded default values from overwriting the stored
		// ones.
		if( mIsBoot )
		{
			// Every key written here must match the one read in Load, or that value comes back as
			// its default on the next start.
			UtilPrefs.SetBool( "first_play", mIsFirstPlay );
			PlayerPrefs.SetInt( "progress_tutorial", mProgressTutorial );

			PlayerPrefs.SetInt( "score_best_game", mScoreBestGame );
			PlayerPrefs.SetInt( "enemy_kill_best_game", mKillCountBestGame );
			PlayerPrefs.SetInt( "play_count", mPlayCount );

			PlayerPrefs.SetInt( "score_total", mScoreTotal );
			PlayerPrefs.SetInt( "enemy_kill_total", mKillCountTotal );

			PlayerPrefs.SetInt( "score_best_survival", mScoreBestSurvival );
			PlayerPrefs.SetInt( "enemy_kill_best_survival", mKillCountBestSurvival );

			PlayerPrefs.SetInt( "equipment_machine", mEquipmentMachine );
			UtilPrefs.SetIntArray( "equipment_color", mListEquipmentColor );
			PlayerPrefs.SetInt( "equipment_arm_l", mEquipmentArmL );
			PlayerPrefs.SetInt( "equipment_arm_r", mEquipmentArmR );
			PlayerPrefs.SetInt( "coin", mCoin );

			UtilPrefs.SetIntArray( "itemdata_equipment_machine", mListItemMachine );
			UtilPrefs.SetIntArray( "itemdata_equipment_color", mListItemColor );
			UtilPrefs.SetIntArray( "itemdata_equipment_arm_l", mListItemArmL );
			UtilPrefs.SetIntArray( "itemdata_equipment_arm_r", mListItemArmR );
			UtilPrefs.SetIntArray( "itemdata_powerup", mListItemPowerup );
			UtilPrefs.SetIntArray( "itemdata_consume", mListItemConsume );
			PlayerPrefs.SetInt( "invite_register_code", mRegisteredCode );
			PlayerPrefs.SetString( "invite_macaddress", mInviteMACAddress );
			PlayerPrefs.SetString( "invite_code", mInviteCode );

			//继续游戏检测
			PlayerPrefs.SetInt("restore_check",mRestoreCheck );

			//继续游戏使用返回的金额的枚数
			PlayerPrefs.SetInt("coin_count",mCoinCount);

			PlayerPrefs.SetInt("now_money",mNowCoin);

			PlayerPrefs.SetInt("start_up_count",bStartUpCount);

			PlayerPrefs.SetInt("life_count",bLifeCount);
			
		}
		else
		{
			Debug.LogWarning( "gamedata:save() call init function before call save function" );
		}
	}

	private static void Load()
	{
		// 初期装備を所持
		mListItemMachine[(int)ITEM_MACHINE.M00_GENERAL] = 1;
		mListItemArmL[(int)ITEM_ARM_L.L00_GATRING] = 1;
		mListItemArmR[(int)ITEM_ARM_R.R00_KNUCKLE] = 1;

		// 各機体の初期色を所持している
		mListItemColor[(int)ITEM_MACHINE.M00_GENERAL] = 1;
		mListItemColor[(int)ITEM_MACHINE.M01_PHANTOM] = 1;
		mListItemColor[(int)ITEM_MACHINE.M02_ELEPHANT] = 1;
		mListItemColor[(int)ITEM_MACHINE.M03_HAWK] = 1;
		mListItemColor[(int)ITEM_MACHINE.M04_GUARDIAN] = 1;

		// 装備色は初期色
		mListEquipmentColor[(int)ITEM_MACHINE.M00_GENERAL] = 0;
		mListEquipmentColor[(int)ITEM_MACHINE.M01_PHANTOM] = 0;
		mListEquipmentColor[(int)ITEM_MACHINE.M02_ELEPHANT] = 0;
		mListEquipmentColor[(int)ITEM_MACHINE.M03_HAWK] = 0;
		mListEquipmentColor[(int)ITEM_MACHINE.M04_GUARDIAN] = 0;

		// チュートリアルをスキップ済みフラグ
		mIsFirstPlay = UtilPrefs.GetBool( "first_play", false );
		mProgressTutorial = PlayerPrefs.GetInt( "progress_tutorial", 0 );

		mScoreBestGame = PlayerPrefs.GetInt( "score_best_game", 0 );
		mKillCountBestGame = PlayerPrefs.GetInt( "enemy_kill_best_game", 0 );
		mPlayCount = PlayerPrefs.GetInt( "play_count", 0 );

		mScoreTotal = PlayerPrefs.GetInt( "score_total", 0 );
		mKillCountTotal =PlayerPrefs.GetInt( "enemy_kill_total", 0 );

		mScoreBestSurvival = PlayerPrefs.GetInt( "score_best_survival", 0 );
		mKillCountBestSurvival = PlayerPrefs.GetInt( "enemy_kill_best_survival", 0 );
		
		mEquipmentMachine = PlayerPrefs.GetInt( "equipment_machine", 0 );
		UtilPrefs.GetIntArray( "equipment_color", mListEquipmentColor );
		mEquipmentArmL = PlayerPrefs.GetInt( "equipment_arm_l",0 );
		mEquipmentArmR = PlayerPrefs.GetInt( "equipment_arm_r",0 );
		mCoin = PlayerPrefs.GetInt( "coin", 0 );

		UtilPrefs.GetIntArray( "itemdata_equipment_machine", mListItemMachine );
		UtilPrefs.GetIntArray( "itemdata_equipment_color", mListItemColor );
		UtilPrefs.GetIntArray( "itemdata_equipment_arm_l",mListItemArmL );
		UtilPrefs.GetIntArray( "itemdata_equipment_arm_r", mListItemArmR );
		UtilPrefs.GetIntArray( "itemdata_powerup", mListItemPowerup );
		UtilPrefs.GetIntArray( "itemdata_consume", mListItemConsume );

		mRegisteredCode = PlayerPrefs.GetInt( "invite_register_code", 0 );
		mInviteMACAddress = PlayerPrefs.GetString( "invite_macaddress", string.Empty );
		mInviteCode = PlayerPrefs.GetString( "invite_code", string.Empty );

		// When no key is stored, these fields keep their current in-memory values, which are 0 at
		// first start.
		mRestoreCheck = PlayerPrefs.GetInt("restore_check",mRestoreCheck);

		mCoinCount = PlayerPrefs.GetInt("coin_count",mCoinCount);

		mNowCoin = PlayerPrefs.GetInt("now_money",mNowCoin);

		bStartUpCount = PlayerPrefs.GetInt("start_up_count",bStartUpCount);

		bLifeCount = PlayerPrefs.GetInt("life_count",bLifeCount);
	}
}
