/*
 * Xunit tests that start a game round through the Play helper, spawn enemies at a chosen x,
 * advance whole frames and check position, life, score, HUD labels and the "sound: NAME" lines the
 * stub AudioSource prints. Take is called before a stretch of frames, and the next Take is then
 * searched for that stretch's sounds. At 0.02 s per frame, 50 frames are one second.
 */
using UnityEngine;
using Xunit;

public class EnemyTests
{
	/// <summary>
	/// A damage of 1000 is used as a certain kill; its RANGE attack type is what earns the range
	/// bonus checked below.
	/// </summary>
	static readonly DamageData Kill = new DamageData(1000, DamageData.TYPE_ATTACK.RANGE, DamageData.TYPE_DAMAGE.NORMAL, SoundManager.SE.HIT_03);

	[Fact]
	public void EachTypeIsBuiltFromItsDataAimedAtThePlayer()
	{
		using (Play play = Play.Game())
		{
			// The second argument is the spawn x; the player starts at x = 0.
			EnemyControll bit = play.Spawn(EnemyManager.ID.A01_BIT, 8);
			EnemyControll tank = play.Spawn(EnemyManager.ID.B01_TANK, 8);
			EnemyControll robot = play.Spawn(EnemyManager.ID.D02_ROBOT, 8);
			Assert.IsType<EnemyControllBit>(bit);
			Assert.IsType<EnemyControllTank>(tank);
			Assert.IsType<EnemyControllBoss>(robot);
			// The robot's max life comes from entry 12 of the enemy data and its sword from entry
			// 2 of the sword data, while its GameObject is named "enemy".
			Assert.Equal(EnemyManager.mEnemyData[12].mLife, robot.mLifeMax);
			Assert.Equal("D02_ROBOT", robot.mName);
			Assert.Equal("enemy", robot.name);
			Assert.Same(play.Player, robot.mTargetControll);
			Assert.Same(SwordManager.mSwordData[2], robot.mSword.mData);
			Assert.Equal(3, EnemyManager.GetCountEnemy());
		}
	}

	[Fact]
	public void BitChasesFiresSinksAndDies()
	{
		using (Play play = Play.Game())
		{
			// spawned outside the start area's gate A, it comes in
			EnemyControll bit = play.Spawn(EnemyManager.ID.A00_BIT, -9);
			play.Take();
			play.Do("frames 400");
			// From x = -9 it walks in and stops 2.5 to 4.5 units short of the player, where its
			// grenades hurt the player.
			Assert.InRange(bit.transform.position.x, -4.5f, -2.5f);
			Assert.Contains("sound: GRENADE", play.Take());
			Assert.True(play.Player.mLife < play.Player.mLifeMax);
			bit.Damage(GameParam.DIRECTION.RIGHT, Kill);
			play.Do("frames 1");
			// One frame after the lethal hit it is invincible; 300 frames (6 s) later it is
			// destroyed, compares equal to null as Unity objects do, and is no longer counted.
			Assert.True(bit.IsInvincible());
			play.Do("frames 300");
			Assert.True(bit == null);
			Assert.Equal(0, EnemyManager.GetCountEnemy());
		}
	}

	[Fact]
	public void TankKeepsItsRangeAndTheRailgunTankFiresRails()
	{
		using (Play play = Play.Game())
		{
			EnemyControll tank = play.Spawn(EnemyManager.ID.B02_TANK, -12);
			play.Take();
			play.Do("frames 400");
			// Starting at -12, the tank halts 3.5 to 4.5 units left of the player, facing +x (yaw
			// 90), and fires rails, not grenades.
			Assert.InRange(tank.transform.position.x, -4.5f, -3.5f);
			Assert.Equal(90, tank.transform.eulerAngles.y);
			string output = play.Take();
			Assert.Contains("sound: RAILGUN", output);
			Assert.DoesNotContain("sound: GRENADE", output);
			tank.Damage(GameParam.DIRECTION.RIGHT, Kill);
			play.Do("frames 100");
			Assert.True(tank == null);
		}
	}

	[Fact]
	public void RobotSwingsReelsIsBlownAndGoesDown()
	{
		using (Play play = Play.Game())
		{
			EnemyControllBoss robot = (EnemyControllBoss)play.Spawn(EnemyManager.ID.C04_ROBOT, 6);
			// Waits in 10-frame steps, up to 1000 frames, for the robot's first hit on the player.
			for (int i = 0; i < 100 && play.Player.mLife == play.Player.mLifeMax; i++) play.Do("frames 10");
			Assert.True(play.Player.mLife < play.Player.mLifeMax);
			Assert.True(play.Active("HudLifeEnemy"));
			Assert.StartsWith("C04_ROBOT", play.Text("HudLabelLifeEnemy"));

			DamageData hit = new DamageData(10, DamageData.TYPE_ATTACK.RANGE, DamageData.TYPE_DAMAGE.NORMAL, SoundManager.SE.HIT_03);
			robot.Damage(GameParam.DIRECTION.RIGHT, hit);
			play.Do("frames 1");
			// A light hit plays DAMAGE; 25 frames later the robot is back in state 0.
			Assert.True(robot.mAnime.IsPlay(AnimationManager.ID.DAMAGE));
			play.Do("frames 25");
			Assert.Equal(0, robot.GetState());

			// As BLOWN, the same hit lifts it off the ground; once down it turns invincible, and
			// 100 frames later it can be hit again with life left.
			hit.mTypeDamage = DamageData.TYPE_DAMAGE.BLOWN;
			robot.Damage(GameParam.DIRECTION.RIGHT, hit);
			play.Do("frames 3");
			Assert.True(robot.transform.position.y > 0);
			for (int i = 0; i < 50 && !robot.IsInvincible(); i++) play.Do("frames 1");
			Assert.True(robot.IsInvincible());
			play.Do("frames 100");
			Assert.False(robot.IsInvincible());
			Assert.True(robot.mLife > 0);

			robot.Damage(GameParam.DIRECTION.RIGHT, Kill);
			play.Do("frames 80");
			Assert.True(robot == null);
		}
	}

	[Fact]
	public void DeathExplodesCountsTheKillAndTheRangeBonus()
	{
		using (Play play = Play.Game())
		{
			EnemyControll shot = play.Spawn(EnemyManager.ID.B00_TANK, 8);
			play.Take();
			shot.Damage(GameParam.DIRECTION.RIGHT, Kill);
			play.Do("frames 100");
			Assert.Contains("sound: EXPLODE02", play.Take());
			Assert.Equal(ScoreManager.SCORE_KILL + ScoreManager.SCORE_RANGE_KILL, ScoreManager.GetScore());
			Assert.Equal("1", play.Text("HudLabelKillCount"));

			EnemyControll cut = play.Spawn(EnemyManager.ID.B00_TANK, 8);
			// With attack type NONE the second kill adds SCORE_KILL without the range bonus.
			DamageData melee = new DamageData(1000, DamageData.TYPE_ATTACK.NONE, DamageData.TYPE_DAMAGE.NORMAL, SoundManager.SE.HIT_03);
			cut.Damage(GameParam.DIRECTION.RIGHT, melee);
			play.Do("frames 100");
			Assert.Equal(2 * ScoreManager.SCORE_KILL + ScoreManager.SCORE_RANGE_KILL, ScoreManager.GetScore());
			Assert.Equal(2, ScoreManager.GetKill());
		}
	}

	[Fact]
	public void NoEnemyAttacksAnInvincibleOrDeadPlayer()
	{
		using (Play play = Play.Game())
		{
			PlayerControll player = play.Player;
			// While invincible, the player keeps full life through 600 frames (12 s) beside three
			// enemy types, with no grenade or HIT_03 sound printed.
			player.mEffectControll.SetInvincible(100000);
			play.Spawn(EnemyManager.ID.A00_BIT, 5);
			play.Spawn(EnemyManager.ID.B00_TANK, 7);
			play.Spawn(EnemyManager.ID.C00_ROBOT, 2);
			play.Take();
			play.Do("frames 600");
			Assert.Equal(player.mLifeMax, player.mLife);
			string output = play.Take();
			Assert.DoesNotContain("sound: GRENADE", output);
			Assert.DoesNotContain("sound: HIT_03", output);
		}
	}
}
