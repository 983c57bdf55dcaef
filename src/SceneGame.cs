/*
 * Runs one round of play as a state machine built on SceneBase. Init finds the scene objects,
 * spawns the equipped machine, applies consumable items and enters STATE_GAME. InitState hides
 * every panel and then shows what the current state needs, and ExitState undoes the tutorial's
 * setup. Run polls pause input, player death, tutorial triggers and timer events to choose the
 * next state. A round goes from game to KO, then back to game once if a resurrection item was
 * used, otherwise to game over and then to the result screen; pause and tutorial return to game.
 */
using UnityEngine;

public class SceneGame : SceneBase {

	//--------------------------------------------------
	public const int STATE_GAME				= 0;
	public const int STATE_PAUSE			= 1;
	public const int STATE_KO				= 2;
	public const int STATE_CONTINUE			= 3;
	public const int STATE_GAMEOVER			= 4;	
	public const int STATE_RESULT			= 5;
	public const int STATE_TUTORIAL			= 6;

	//--------------------------------------------------
	public const int EVENT_GAMEOVER_LOGO	= 1;
	public const int EVENT_GAMEOVER_TO_RESULT	= 2;


	//--------------------------------------------------
	public const float DISP_ADMOB_RATE				= 4.0f / 6.0f;

	//--------------------------------------------------
	private GameObject mObjCamera;
	private GameObject mObjLight;
	
	/// <summary>
	/// Set only by CheckConsumeItem when a resurrection item is used; the KO state reads and clears
	/// it, so it grants at most one respawn per round.
	/// </summary>
	private bool mIsResurrection;

	private GameObject mObjPanelHud;
	private GameObject mObjPanelPause;
	private GameObject mObjPanelContinue;
	private GameObject mObjPanelGameover;
	private GameObject mObjPanelResult;
	
	private GameObject mObjScoreBest;
	
	private UILabel mUILabelScore;
	private UILabel mUILabelScoreTotal;
	private UILabel mUILabelKillCount;
	
	private GameObject mPlayerObject;
	private PlayerControll mPlayerControll;
	
	//--------------------------------------------------
	private GameObject mObjButtonGameCenter;
	private GameObject mObjButtonChallenge;
	private GameObject mObjPanelResultConfirmChallenge;
	
	//==================================================
	public override void Init(){
		
		//for recovery
		BgmManager.Play(true);
		
		ScoreManager.Reset();
		HudManager.UpdateLabelKillCount();
		
		// Rates are reset to normal here so that only items used by CheckConsumeItem further down
		// can raise them.
		GameParam.SetScoreRate(GameParam.SCORE_RATE_NORMAL);
		GameParam.SetItemDropRate(GameParam.ITEMDROP_RATE_NORMAL);
		GameParam.SetDamageRate(GameParam.DAMAGE_RATE_NORMAL);
		
		mIsResurrection = false;
		
		
		// The result labels and buttons are found while PanelResult is still active, because
		// GameObject.Find does not return inactive objects; PanelResult is deactivated only after
		// these lookups.
		mUILabelScore = GameObject.Find( "ResultLabelScoreText" ).GetComponent<UILabel>();
		mObjScoreBest = GameObject.Find("ResultSpriteScoreRecord");
		mObjScoreBest.SetActive(false);
		
		mUILabelScoreTotal = GameObject.Find( "ResultLabelScoreTotalText").GetComponent<UILabel>();
		mUILabelKillCount = GameObject.Find( "ResultLabelKillCountText" ).GetComponent<UILabel>();
		
		
		
		
		mObjCamera = GameObject.Find( "Camera3D" );
		mObjLight =GameObject.Find( "LightMain" );
		WeatherManager.Setup( mObjCamera, mObjLight );
		WeatherManager.SetWeather( WeatherManager.ID.DAYTIME );
		WeatherManager.SetAutoChange( false );
		
		
		//Gui
		mObjPanelHud = GameObject.Find( "PanelHud" );
		mObjPanelHud.SetActive( true );
		
		mObjPanelPause = GameObject.Find ("PanelPause");
		// Each panel is moved to the origin and hidden; InitState shows it again when its state
		// needs it.
		mObjPanelPause.transform.position = new Vector3(0, 0, 0);  
		mObjPanelPause.SetActive(false);
		
		mObjPanelContinue = GameObject.Find ("PanelContinue");
		mObjPanelContinue.transform.position = new Vector3(0, 0, 0);  
		mObjPanelContinue.SetActive(false);
		
		
		mObjPanelGameover = GameObject.Find("PanelGameover");
		mObjPanelGameover.transform.position = new Vector3(0, 0, 0);
		mObjPanelGameover.SetActive (false);
		
		
		//ResultButtons
		mObjButtonGameCenter = GameObject.Find("ResultButtonGameCenter");
		mObjButtonChallenge = GameObject.Find("ResultButtonChallenge");
		mObjPanelResultConfirmChallenge = GameObject.Find("PanelConfirmChallenge");
		
		mObjPanelResult = GameObject.Find ("PanelResult");
		mObjPanelResult.transform.position = new Vector3(0, 0, 0);
		mObjPanelResult.SetActive(false);
		
		
		int machine = GameData.GetEquipment( GameData.ITEM_TYPE.MACHINE );
		int color = GameData.GetEquipmentColor( machine );
		// The player is built from the equipped machine and that machine's colour, and placed at y
		// = 0.1.
		mPlayerObject = MachineManager.CreatePlayer( machine, color, new Vector3(0.0f, 0.1f, 0.0f ) );
		mPlayerControll = mPlayerObject.GetComponent<PlayerControll>();
		Debug.Log( mPlayerObject.name );
		FieldManager.mObjectPlayer = mPlayerObject; //for cpu search
		
		
		// Runs after FieldManager.mObjectPlayer is assigned.
		FieldManager.Load();
		
		//consume item
		CheckConsumeItem();
		
		//チュートリアルの有無
		if ( GameData.IsFirstPlay() ) {
			//first play
		} else {
			TutorialManager.Setup( TutorialManager.STEP.MOVE, 2.0f );
		}
		
		//survival mode
		if ( GameParam.IsSurvivalMode() ) {
			Debug.Log( "survival mode on" );
			WeatherManager.SetAutoChange( true );
			WeatherManager.SetWeather( WeatherManager.ID.MORNING );
		}
		
		
		SetState(STATE_GAME);
	}
	
	
	//==================================================
	public override void InitState() {
		
		// Everything is hidden first, so each case below only has to turn on what its own state
		// shows.
		mObjPanelHud.SetActive( false );
		mObjPanelPause.SetActive(false);
		mObjPanelContinue.SetActive (false);
		mObjPanelGameover.SetActive(false);
		mObjPanelResult.SetActive(false);
		
		switch( GetState() ) {
			case STATE_GAME:
				// Restores normal speed, because pause and tutorial set the time scale to 0.
				Time.timeScale = 1.0f;
				GamePad.SetActiveButtons( true ); //kariryo
				mObjPanelHud.SetActive( true );
				break;
			
			case STATE_KO:
				// Run waits for this one-second timer counter to reach 0 before choosing between
				// respawn and game over.
				SetTimerEvent( 1.0f, EVENT_GAMEOVER_LOGO );
				break;
			
			case STATE_CONTINUE:
				
				break;
				
			case STATE_GAMEOVER:
				BgmManager.Stop();
				// Run uses this event to show the game-over panel and then starts a seven-second
				// timer that leads to the result screen.
				SetTimerEvent( 1.0f, EVENT_GAMEOVER_LOGO );
				break;
			
			case STATE_RESULT:
				mObjPanelResult.SetActive (true);
				
				//new record!!
				int scoreBest = GameParam.IsSurvivalMode() ? GameData.GetScoreBestSurvival() : GameData.GetScoreBestGame();
				if (scoreBest != 0 &&
				   scoreBest < ScoreManager.GetScore()) {
					Debug.Log ("New Record !!");
					mObjScoreBest.SetActive(true);
				} else {
					mObjScoreBest.active = false;
					mObjScoreBest.SetActive(false);
				}
				
				
				GameData.AddPlayCount();
				ScoreManager.AddCoinFromScore();
				ScoreManager.ReflectGameData();
				
				// The labels are filled after the calls above and before the reset below, because
				// they read ScoreManager's score and kill count, which the reset clears.
				mUILabelScore.text = string.Empty + ScoreManager.GetScore();
				mUILabelScoreTotal.text = string.Empty + GameData.GetScoreTotal();
				mUILabelKillCount.text = string.Empty + ScoreManager.GetKill();
				
				//reset
				ScoreManager.Reset();
				break;
			
			case STATE_PAUSE:
				// A time scale of 0 freezes time-scaled updates; leaving through resume or escape
				// goes to STATE_GAME, which sets it back to 1.
				Time.timeScale = 0.0f;
				
				mObjPanelPause.SetActive(true);
				break;
				
			case STATE_TUTORIAL:
				Time.timeScale = 0.0f;
				TutorialManager.Open();
				mObjPanelHud.SetActive( true );
				GamePad.SetActiveButtons( false ); //kariryo
				break;
			
			
		}
	}
	
	//==================================================
	public override void ExitState() {
		// Only the tutorial needs cleanup: it closes the tutorial and re-enables the pad buttons
		// that InitState turned off.
		switch( GetState() ) {
			case STATE_GAME:
				break;
			
			case STATE_KO:
				break;
			
			case STATE_CONTINUE:
				break;
				
			case STATE_GAMEOVER:
				break;
			
			case STATE_RESULT:
				break;
			
			case STATE_PAUSE:
				break;
				
			case STATE_TUTORIAL:
				TutorialManager.Close();
				GamePad.SetActiveButtons( true ); //kariryo
				break;
		}
	}
	
	//==================================================
	//==================================================
	public override void Run() {
		switch( GetState() ) {
			//====================
			case STATE_GAME:
				
				//debug command
				DebugCommandGame();
				
				//pause input
				if( GamePad.IsKeyDown(GamePad.ID.D) ) {
					SoundManager.Play( SoundManager.SE.YES );
					SetNextState(STATE_PAUSE);
				
				//game over
				} else if ( mPlayerControll.GetState() == PlayerControll.STATE_DEAD && mPlayerControll.mLife <= 0.0f) {
					SetNextState(STATE_KO);
					
				//tutorial
				} else if ( TutorialManager.IsAction() ) {
					SetNextState( STATE_TUTORIAL );
				}
				break;
			
			//====================
			case STATE_KO:
				if ( GetTimerEventCounter() <= 0.0f ) {
					
					//try respawn
					if ( mIsResurrection ) {
						
						// Cleared before the respawn, so a second KO in the same round leads to
						// game over.
						mIsResurrection = false; //one time
						
						SoundManager.Play( SoundManager.SE.YES );
						
						mPlayerControll.Respawn();
						SetNextState(STATE_GAME);
					
					} else {
						SetNextState(STATE_GAMEOVER);
					}
					
				}
				break;
			
			//====================
			case STATE_CONTINUE:
				break;
			
			//====================
			case STATE_GAMEOVER:
				// The game-over state uses two timers: after 1 second the panel and sound appear,
				// and after 7 more seconds the result state starts.
				if ( GetTimerEvent() == EVENT_GAMEOVER_LOGO ) {
					mObjPanelGameover.SetActive(true);
					SoundManager.Play( SoundManager.SE.LOSE );
					SetTimerEvent( 7.0f, EVENT_GAMEOVER_TO_RESULT );
					
				} else if ( GetTimerEvent() == EVENT_GAMEOVER_TO_RESULT ) {
					SetNextState( STATE_RESULT );
				}
				break;
			
			case STATE_RESULT:
				break;
			
			//====================
			case STATE_PAUSE:
				break;
				
			//====================
			case STATE_TUTORIAL:
				
				//tutorial end
				if ( TutorialManager.IsReturn() ) {
					SetNextState(STATE_GAME);
				}
				break;
				
			
		}
	}
	
	//==================================================
	//==================================================
	private void CheckConsumeItem() {
		
		//C00 coin x2		
		if ( GameData.UseItemConsume( GameData.ITEM_CONSUME.C00_COIN_DOUBLER ) ) {
			GameParam.SetScoreRate( GameParam.SCORE_RATE_UP );
			HudManager.SetLabelScoreRateUp(true);
		} else {
			HudManager.SetLabelScoreRateUp(false);
		}
		
		//CO1 itemdrop rate
		if ( GameData.UseItemConsume( GameData.ITEM_CONSUME.C01_ITEMDROP_LV_UP ) ) {
			GameParam.SetItemDropRate( GameParam.ITEMDROP_RATE_UP );
			HudManager.SetLabelItemDropRateUp(true);
		} else {
			HudManager.SetLabelItemDropRateUp(false);
		}
		
		//C02 damage rate
		if ( GameData.UseItemConsume( GameData.ITEM_CONSUME.C02_STOPPING_POWER ) ) {
			GameParam.SetDamageRate( GameParam.DAMAGE_RATE_UP );
		}
		
		//C03 resurrection
		mIsResurrection = false;
		if ( GameData.UseItemConsume( GameData.ITEM_CONSUME.C03_RESURRECTION ) ) {
			mIsResurrection = true;
		}
		
		//save
		GameData.Save();
		
	}
	
	
	//==================================================
	private void OnNguiButtonGameCenter() {
	}
	
	private void SendScoreChallenge() {

	}

	private void OnNguiButtonChallengeDialogNo() {
		
	}
	
	private void OnNguiButtonChallengeDialogYes() {

	}
	
	private void OnNguiButtonChallenge() {
		
	}

	private void OnNguiButtonPauseResume() {
		SoundManager.Play( SoundManager.SE.NO );
		SetNextState(STATE_GAME);
	}
	
	/// <summary>
	/// Does not load the menu: it kills the player, removes the respawn and returns to STATE_GAME,
	/// so time runs again and Run's death check can end the round the usual way.
	/// </summary>
	private void OnNguiButtonPauseTitle() {
		SoundManager.Play( SoundManager.SE.YES );
		mPlayerControll.Suicide();
		mIsResurrection = false;
		SetNextState(STATE_GAME);
	}
	
	private void OnNguiButtonPauseRestart ()
	{
		SoundManager.Play( SoundManager.SE.YES );
		// Reloading the scene starts a fresh round through Init.
		LoadScene( "SceneGame" );
	}
	
	
	private void OnNguiButtonResultShop() {
		SoundManager.Play( SoundManager.SE.YES );
		// Opens the menu in the shop rather than the title.
		SceneMenu.SetStateStart( SceneMenu.STATE_SHOP );
		LoadScene( "SceneMenu" );
	}
	
	private void OnNguiButtonResultTitle() {
		SoundManager.Play( SoundManager.SE.YES );
		LoadScene( "SceneMenu" );
	}
	
	private void OnNguiButtonResultRestart() {
		SoundManager.Play( SoundManager.SE.YES );
		LoadScene( "SceneGame" );
	}
	
	//==================================================
	public override void OnEscape() {
		// Escape switches only between game and pause; every other state ignores it.
		switch( GetState() ) {
			case STATE_GAME:
				SetNextState(STATE_PAUSE);
				break;
			
			case STATE_PAUSE:
				SetNextState(STATE_GAME);
				break;
		}
	}
	
	//==================================================
	public void DebugCommandGame() {
		
	}

}
