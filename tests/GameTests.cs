/*
 * Xunit tests of whole game rounds driven through the Play helper, whose commands feed input
 * ("stick", "press", "click NAME", "escape") and advance time ("frames N"), with asserts on
 * positions, static manager state, HUD labels and PlayerPrefs. Play.Game takes an optional setup
 * action that seeds items, best scores, coins or survival mode before the round. WalkInto and
 * ClearWave move the player and empty a wave so the tests can step through the field's areas. N
 * seconds are N * 50 frames at 0.02 s per frame.
 */
using UnityEngine;
using Xunit;

public class GameTests
{
	/// <summary>
	/// Pushes the stick fully right, one frame at a time, until x reaches the target or 500 frames
	/// pass; a closed gate stops the player short.
	/// </summary>
	static void WalkInto(Play play, float x)
	{
		play.Do("stick 100 0");
		for (int i = 0; i < 500 && play.Player.transform.position.x < x; i++) play.Do("frames 1");
		play.Do("stick off");
	}

	/// <summary>
	/// Kills every live enemy, then waits 20 frames for queued ones to spawn, until queue and live
	/// count are both zero or 200 rounds have run.
	/// </summary>
	static void ClearWave(Play play)
	{
		DamageData kill = new DamageData(1000, DamageData.TYPE_ATTACK.RANGE, DamageData.TYPE_DAMAGE.NORMAL, SoundManager.SE.HIT_03);
		for (int i = 0; i < 200 && FieldManager.mListEnemyOrder.Count + EnemyManager.GetCountEnemy() > 0; i++)
		{
			foreach (EnemyControll enemy in Object.FindObjectsOfType(typeof(EnemyControll))) enemy.Damage(GameParam.DIRECTION.RIGHT, kill);
			play.Do("frames 20");
		}
	}

	[Fact]
	public void StartPlacesTheFieldAndUsesOneOfEachConsumable()
	{
		using (Play play = Play.Game(() =>
		{
			// Two of each of four consumables; the start uses one each, leaving 1, saved as
			// "1,1,1,1".
			for (int i = 0; i < 4; i++) GameData.SetItemData(GameData.ITEM_TYPE.CONSUME, i, 2);
		}))
		{
			Assert.Equal(0, play.Player.transform.position.x);
			Assert.Equal(new[] { 0f, 20f }, FieldManager.mListArea.ConvertAll(a => a.mPosition.x).ToArray());
			Assert.Equal(0, GameObject.Find("BackChip00").transform.position.x);
			Assert.Equal(BackGround.CHIP_SIZE, GameObject.Find("BackChip01").transform.position.x);
			Assert.Equal(WeatherManager.mWeatherData[0].mBackGroundColorB, play.Find<Camera>("Camera3D").backgroundColor.b);
			Assert.True(play.Active("PanelHud") && play.Active("HudLabelScoreRateUp") && play.Active("HudLabelItemDropRateUp"));
			Assert.Equal(GameParam.SCORE_RATE_UP, GameParam.GetScoreRate());
			Assert.Equal(GameParam.ITEMDROP_RATE_UP, GameParam.GetItemDropRate());
			Assert.Equal(GameParam.DAMAGE_RATE_UP, GameParam.GetDamageRate());
			for (int i = 0; i < 4; i++) Assert.Equal(1, GameData.GetItemData(GameData.ITEM_TYPE.CONSUME, i));
			Assert.Equal("[1,1,1,1]", "[" + PlayerPrefs.GetString("itemdata_consume") + "]");

			// The first knock-out is undone within 60 frames at full life; the second ends in game
			// over.
			play.Player.Suicide();
			play.Do("frames 60");
			Assert.Equal(PlayerControll.STATE_PLAY, play.Player.GetState());
			Assert.Equal(play.Player.mLifeMax, play.Player.mLife);
			play.Player.Suicide();
			play.Do("frames 120");
			Assert.True(play.Active("PanelGameover"));
		}
		using (Play play = Play.Game(() => GameParam.SetSurvivalMode(true)))
		{
			Assert.False(play.Active("HudLabelScoreRateUp"));
			Assert.Equal(WeatherManager.mWeatherData[3].mBackGroundColorB, play.Find<Camera>("Camera3D").backgroundColor.b);
			play.Do("frames " + (int)((WeatherManager.CYCLE_TIME + 60) * 50));
			Camera camera = play.Find<Camera>("Camera3D");
			Assert.True(Mathf.Abs(camera.backgroundColor.b - WeatherManager.mWeatherData[0].mBackGroundColorB) < Mathf.Abs(camera.backgroundColor.b - WeatherManager.mWeatherData[3].mBackGroundColorB));

			// a normal round after it keeps its daytime
			play.Do("escape", "click PauseButtonTitle", "frames 500", "click ResultButtonTitle", "click TitleButtonStart", "frames " + (int)((WeatherManager.CYCLE_TIME + 10) * 50));
			Assert.Equal(WeatherManager.mWeatherData[0].mBackGroundColorB, play.Find<Camera>("Camera3D").backgroundColor.b);
		}
	}

	[Fact]
	public void AreasRunWavesBehindGatesAndLeapfrog()
	{
		using (Play play = Play.Game())
		{
			play.Do("frames 2");
			// Walking to 17 enters area 1 at x = 20, shutting both its gates and moving area 0
			// from 0 to 40.
			Assert.True(play.Active("HudLabelGuideArrow"));
			WalkInto(play, 17);
			Assert.False(play.Active("HudLabelGuideArrow"));
			AreaControll area = FieldManager.mListArea[1];
			Assert.Equal(AreaControll.STATE.CURRENT, area.GetState());
			Assert.True(area.mObjectGateA.activeSelf && area.mObjectGateB.activeSelf);
			Assert.Equal(40, FieldManager.mListArea[0].mPosition.x);
			play.Do("frames 100");
			// After 100 frames MAX_ENEMY_IN_AREA enemies are alive and the rest of AREA_ENEMY_NUM
			// are queued, all ids from the first field list.
			Assert.Equal(GameParam.MAX_ENEMY_IN_AREA, EnemyManager.GetCountEnemy());
			Assert.Equal(GameParam.AREA_ENEMY_NUM - GameParam.MAX_ENEMY_IN_AREA, FieldManager.mListEnemyOrder.Count);
			foreach (EnemyControll enemy in Object.FindObjectsOfType(typeof(EnemyControll)))
				Assert.Contains(enemy.mId, FieldData.mList[0]);

			WalkInto(play, 30);
			// Gate B is a solid box, so the player stops near x = 24.
			Assert.InRange(play.Player.transform.position.x, 23.5f, 24.01f);
			ClearWave(play);
			play.Do("frames 2");
			Assert.False(area.mObjectGateB.activeSelf);
			Assert.True(play.Active("HudLabelGuideArrow"));
			Color before = play.Find<Camera>("Camera3D").backgroundColor;
			// Walking to 37 moves area 1 from 20 to 60 and sets progress to 2.
			WalkInto(play, 37);
			Assert.Equal(60, area.mPosition.x);
			Assert.Equal(2, FieldManager.mAreaProgress);
			play.Do("frames 100");
			Assert.NotEqual(before, play.Find<Camera>("Camera3D").backgroundColor);
		}
	}

	[Fact]
	public void SurvivalWavesNeverEnd()
	{
		using (Play play = Play.Game(() => GameParam.SetSurvivalMode(true)))
		{
			play.Do("frames 5");
			Assert.True(EnemyManager.GetCountEnemy() > 0);
			Assert.True(FieldManager.mListArea[0].mObjectGateB.activeSelf);
			Assert.False(play.Active("HudLabelGuideArrow"));
		}
	}

	[Fact]
	public void BackgroundChipsLeapfrogAhead()
	{
		using (Play play = Play.Game())
		{
			// One unit into chip 1, the current chip moves to 2 * CHIP_SIZE.
			play.Player.transform.position = new Vector3(BackGround.CHIP_SIZE + 1, 0, 0);
			play.Do("frames 2");
			Assert.Equal(2 * BackGround.CHIP_SIZE, FieldManager.mListObjChipBack[FieldManager.mBgCurrentIndex].transform.position.x);
			Assert.Equal(3, FieldManager.mOffset);
		}
	}

	[Fact]
	public void TutorialRunsOnTheFirstPlayOnly()
	{
		// A plain SceneGame play opens the tutorial between frames 90 and 110 with time stopped
		// until its pages are clicked through.
		using (Play play = new Play("SceneGame"))
		{
			play.Do("frames 90");
			Assert.False(play.Active("PanelTutorial"));
			play.Do("frames 20");
			Assert.True(play.Active("PanelTutorial"));
			Assert.Equal(0, Time.timeScale);
			play.Do("click TutorialButtonOK", "frames 10");
			Assert.StartsWith("Progress", play.Text("TutorialLabelText"));
			play.Do("click TutorialButtonOK", "frames 10");
			Assert.False(play.Active("PanelTutorial"));
			Assert.Equal(1, Time.timeScale);
			// Entering the first area brings five more pages; Play.Game below shows none.
			WalkInto(play, 17);
			play.Do("frames 60");
			foreach (string step in new[] { "Use the R", "Use the L", "Be sure", "Use the G", "The game is over" })
			{
				Assert.StartsWith(step, play.Text("TutorialLabelText"));
				play.Do("click TutorialButtonOK", "frames 10");
			}
			Assert.False(play.Active("PanelTutorial"));
			Assert.True(GameData.IsFirstPlay());
		}
		using (Play play = Play.Game())
		{
			play.Do("frames 150");
			Assert.False(play.Active("PanelTutorial"));
		}
	}

	[Fact]
	public void PauseResumesRestartsAndGoesToTheTitle()
	{
		using (Play play = Play.Game())
		{
			// ButtonD or escape opens the pause panel in place of the HUD with timeScale 0; resume
			// or a second escape closes it.
			play.Do("press ButtonD", "release ButtonD", "frames 1");
			Assert.True(play.Active("PanelPause") && !play.Active("PanelHud"));
			Assert.Equal(0, Time.timeScale);
			play.Do("click PauseButtonResume", "frames 1");
			Assert.False(play.Active("PanelPause"));
			Assert.Equal(1, Time.timeScale);
			play.Do("escape", "frames 1");
			Assert.True(play.Active("PanelPause"));
			play.Do("escape", "frames 1");
			Assert.False(play.Active("PanelPause"));
			// a restart from inside a wave with a kill starts clean
			WalkInto(play, 17);
			EnemyControll enemy = (EnemyControll)Object.FindObjectsOfType(typeof(EnemyControll))[0];
			enemy.Damage(GameParam.DIRECTION.RIGHT, new DamageData(1000, DamageData.TYPE_ATTACK.RANGE, DamageData.TYPE_DAMAGE.NORMAL, SoundManager.SE.HIT_03));
			// The restart resets the kill label to 0, with no enemies and gate B open.
			play.Do("frames 100", "escape", "click PauseButtonRestart", "frames 1");
			Assert.Equal(1, Time.timeScale);
			Assert.True(play.Active("PanelHud") && play.Player.mLife > 0);
			Assert.Equal("0", play.Text("HudLabelKillCount"));
			play.Do("frames 5");
			Assert.Equal(0, EnemyManager.GetCountEnemy());
			Assert.False(FieldManager.mListArea[0].mObjectGateB.activeSelf);
			play.Do("escape", "click PauseButtonTitle", "frames 500");
			Assert.True(play.Active("PanelResult"));
		}
	}

	[Fact]
	public void KnockOutEndsInTheResult()
	{
		using (Play play = Play.Game(() => { GameData.UpdateScoreBestGame(100); GameData.UpdateScoreBestSurvival(999999); GameData.SetCoin(5); }))
		{
			// One kill (100, as HudFollowsThePlay shows) plus the range bonus makes 150, beating
			// the best of 100, so the record shows; coins become 5 + 150 = 155.
			ScoreManager.AddKill();
			ScoreManager.AddRangeKill();
			play.Player.Suicide();
			play.Take();
			// Game over comes between 100 and 106 frames after the knock-out, the result between
			// 446 and 461.
			play.Do("frames 99");
			Assert.False(play.Active("PanelGameover"));
			play.Do("frames 7");
			Assert.True(play.Active("PanelGameover"));
			Assert.Contains("sound: LOSE", play.Take());
			play.Do("frames 340");
			Assert.False(play.Active("PanelResult"));
			play.Do("frames 15");
			Assert.True(play.Active("PanelResult"));
			Assert.True(play.Active("ResultSpriteScoreRecord"));
			Assert.Equal("150", play.Text("ResultLabelScoreText"));
			Assert.Equal("150", play.Text("ResultLabelScoreTotalText"));
			Assert.Equal("1", play.Text("ResultLabelKillCountText"));
			Assert.Equal(155, GameData.GetCoin());
			Assert.Equal(1, PlayerPrefs.GetInt("play_count"));
			Assert.Equal(150, PlayerPrefs.GetInt("score_best_game"));

			play.Do("click ResultButtonShop", "frames 2");
			Assert.True(play.Active("PanelShop"));
			// survival: 200 beats the normal best but not the survival best
			play.Do("click ShopButtonBack", "click TitleButtonSurvival", "frames 2");
			Assert.Equal("SceneGame", Engine.loadedLevelName);
			ScoreManager.AddKill();
			ScoreManager.AddKill();
			play.Do("escape", "click PauseButtonTitle", "frames 500");
			Assert.Equal("200", play.Text("ResultLabelScoreText"));
			Assert.False(play.Active("ResultSpriteScoreRecord"));
		}
	}

	[Fact]
	public void HudFollowsThePlay()
	{
		using (Play play = Play.Game())
		{
			// ButtonL spends one round (29/30) and the 40-point hit takes armor from 300 to 260.
			play.Do("press ButtonL", "release ButtonL");
			play.Player.AttackFromEnemy(GameParam.DIRECTION.LEFT, new DamageData(40, DamageData.TYPE_ATTACK.RANGE, DamageData.TYPE_DAMAGE.NORMAL, SoundManager.SE.HIT_03));
			ScoreManager.AddKill();
			play.Do("frames 1");
			Assert.Equal("260/300", play.Text("HudLabelArmor"));
			Assert.Equal("29/30", play.Text("HudLabelAmmo"));
			Assert.Equal("100", play.Text("HudLabelScore"));
			// The enemy life readout shows "NAME life/max" and is hidden 50 frames later.
			HudManager.mLifeEnemy.SetTimer(1);
			HudManager.mLifeEnemy.Setup("E00_ROBOT", "icon_e00_robot", 30, 110);
			play.Do("frames 1");
			Assert.Equal("E00_ROBOT 30/110", play.Text("HudLabelLifeEnemy"));
			play.Do("frames 50");
			Assert.False(play.Active("HudLifeEnemy"));
		}
	}

	[Fact]
	public void WeatherIsSetAtOnceAndBlendsToTheNext()
	{
		using (Play play = Play.Game())
		{
			Light light = play.Find<Light>("LightMain");
			WeatherManager.SetWeather(WeatherManager.ID.NIGHT);
			Assert.Equal(WeatherManager.mWeatherData[2].mLightIntensity, light.intensity);
			// Blending from NIGHT (entry 2) to MORNING (entry 3), intensity is between the two
			// after 50 frames and equals morning's to one decimal after 5000 more.
			WeatherManager.NextWeather();
			play.Do("frames 50");
			float morning = WeatherManager.mWeatherData[3].mLightIntensity, night = WeatherManager.mWeatherData[2].mLightIntensity;
			Assert.InRange(light.intensity, night + 0.001f, morning - 0.1f);
			play.Do("frames 5000");
			Assert.Equal(morning, light.intensity, 1);
		}
	}
}
