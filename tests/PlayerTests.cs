/*
 * Runs game scenes made by Play.Game, which marks the first play as done before any extra setup,
 * and checks the player's machine, movement, shooting, melee, guarding, death and item pickups.
 * Stick, button and frame commands go through Play.Do, enemies come from Play.Spawn, and sound
 * lines are read from the captured output with Take.
 */
using UnityEngine;
using Xunit;

public class PlayerTests
{
	[Fact]
	public void PlayerIsTheEquippedMachineInItsColour()
	{
		// Machine 2 in colour 1 is set before the scene builds the player.
		using (Play play = Play.Game(() => { GameData.SetEquipment(GameData.ITEM_TYPE.MACHINE, 2); GameData.SetEquipmentColor(2, 1); }))
		{
			PlayerControll player = play.Player;
			Assert.Equal(GameParam.mMachineData[2].mArmor * PlayerControll.LIFE_RATE, player.mLifeMax);
			Assert.Equal(MachineManager.mListColor[1], player.GetComponentInChildren<Renderer>().material.GetColor(MachineManager.COLOR_PROPERTY));
			// Full right stick; after these frames x should equal mobility × SPEED_RATE × 50,
			// compared to one decimal place.
			play.Do("stick 100 0", "frames 49");
			Assert.Equal(GameParam.mMachineData[2].mMobility * PlayerControll.SPEED_RATE * 50, player.transform.position.x, 1);
		}
	}

	[Fact]
	public void StickMovesAndTurnsOnTheGround()
	{
		using (Play play = Play.Game())
		{
			PlayerControll player = play.Player;
			play.Do("stick 60 80", "frames 20");
			Vector3 pos = player.transform.position;
			// A stick of (60, 80) moves along both x and z while staying on the ground, and the
			// player faces right.
			Assert.True(pos.x > 0.5f && pos.z > 0.5f && pos.y == 0, pos.ToString());
			Assert.Equal(GameParam.DIRECTION.RIGHT, player.GetDirection());
			play.Do("stick -100 0", "frames 20");
			Assert.Equal(GameParam.DIRECTION.LEFT, player.GetDirection());
			Assert.True(player.transform.position.x < pos.x);
			// Once the stick is released, five frames let the player settle, and the position must
			// then hold over five more.
			play.Do("stick off", "frames 5");
			pos = player.transform.position;
			play.Do("frames 5");
			Assert.Equal(pos, player.transform.position);
		}
	}

	[Fact]
	public void FireSpendsAmmoAndBulletsHitEnemies()
	{
		using (Play play = Play.Game())
		{
			PlayerControll player = play.Player;
			// The tank is placed 6 units along x, in the line of fire.
			EnemyControll tank = play.Spawn(EnemyManager.ID.B00_TANK, 6);
			play.Do("press ButtonL", "release ButtonL");
			Assert.Equal(29, player.mWeapon.GetAmmoCount());
			Assert.True(play.Active("bullet"));
			play.Do("frames 15");
			// After 15 frames the bullet has reached the tank, taking its life from 30 to 28, and
			// no bullet remains.
			Assert.Equal(30 - 2, tank.mLife);
			Assert.False(play.Active("bullet"));
			Assert.Equal("29/30", play.Text("HudLabelAmmo"));
			// Twenty-nine more shots empty the magazine, and Take clears the output so only the
			// next press is read.
			for (int i = 0; i < 29; i++) play.Do("press ButtonL", "release ButtonL", "frames 10");
			play.Take();
			play.Do("press ButtonL");
			// Pressing fire with no ammo plays AIM_01.
			Assert.Contains("sound: AIM_01", play.Take());
			Assert.Equal(0, player.mWeapon.GetAmmoCount());
		}
		// SHOTGUN at item data 3 uses capacity index 2.
		using (Play play = Play.Game(() => { GameData.SetItemData(GameData.ITEM_TYPE.ARM_L, 2, 3); GameData.SetEquipment(GameData.ITEM_TYPE.ARM_L, 2); }))
		{
			Assert.Equal(WeaponManager.GetWeaponData(2).mAmmoCapacity[2], play.Player.mWeapon.GetAmmoCapacity());
			// point-blank: the robot stands where the bullets start
			EnemyControll robot = play.Spawn(EnemyManager.ID.C00_ROBOT, 0.7f);
			play.Do("press ButtonL");
			// One press of the shotgun fires five bullets.
			Assert.Equal(5, CountNamed("bullet"));
			play.Do("frames 2");
			Assert.True(robot.mLife < robot.mLifeMax);
		}
	}

	/// <summary>
	/// GameObject.Find returns one object, so bullets are counted by scanning every Transform for
	/// the name.
	/// </summary>
	static int CountNamed(string name)
	{
		int count = 0;
		foreach (Transform t in Object.FindObjectsOfType(typeof(Transform))) if (t.name == name) count++;
		return count;
	}

	[Fact]
	public void SwordHitsTheTouchedEnemyOnceAsMelee()
	{
		using (Play play = Play.Game(() => GameData.SetEquipment(GameData.ITEM_TYPE.ARM_R, 2)))
		{
			// The tank stands 1.5 units away, within reach of the sword.
			EnemyControll tank = play.Spawn(EnemyManager.ID.B02_TANK, 1.5f);
			play.Take();
			play.Do("press ButtonR", "release ButtonR", "frames 60");
			// One melee hit takes ATTACK_DAMAGE × the sword's power off the tank's 50 life.
			Assert.Equal(50 - AnimationManager.ATTACK_DAMAGE * SwordManager.mSwordData[2].mPower, tank.mLife);
			Assert.True(tank.IsMeleed);
			Assert.Contains("sound: HIT_03", play.Take());
			Assert.Equal(PlayerControll.STATE_PLAY, play.Player.GetState());
		}
	}

	[Fact]
	public void GuardBlocksTheFacedSideAndDamageBlinks()
	{
		using (Play play = Play.Game())
		{
			PlayerControll player = play.Player;
			DamageData hit = new DamageData(50, DamageData.TYPE_ATTACK.NONE, DamageData.TYPE_DAMAGE.NORMAL, SoundManager.SE.HIT_03);
			play.Do("press ButtonG", "frames 1");
			// With guard held, a hit from LEFT is refused, while one from RIGHT lands and leaves
			// 250 life.
			Assert.False(player.AttackFromEnemy(GameParam.DIRECTION.LEFT, hit));
			Assert.True(player.AttackFromEnemy(GameParam.DIRECTION.RIGHT, hit));
			Assert.Equal(250, player.mLife);
			Assert.True(player.IsInvincible());
			// While invincible after a hit, further hits are refused.
			Assert.False(player.AttackFromEnemy(GameParam.DIRECTION.RIGHT, hit));
			// Two frames beyond COUNT_INVINCIBLE let the invincibility run out.
			play.Do("release ButtonG", "frames " + (GameParam.COUNT_INVINCIBLE + 2));
			Assert.False(player.IsInvincible());
			hit.mDamage = 1000;
			Assert.True(player.AttackFromEnemy(GameParam.DIRECTION.LEFT, hit));
			play.Do("frames 1");
			// A 1,000 hit empties life and leads to state 5 after one frame; a dead player refuses
			// hits.
			Assert.Equal(5, player.GetState());
			Assert.True(player.IsDead() && player.mLife == 0);
			Assert.False(player.AttackFromEnemy(GameParam.DIRECTION.LEFT, hit));
			// Respawn restores full life and the play state, and Suicide leads back to state 5.
			player.Respawn();
			play.Do("frames 1");
			Assert.Equal(player.mLifeMax, player.mLife);
			Assert.Equal(PlayerControll.STATE_PLAY, player.GetState());
			player.Suicide();
			play.Do("frames 1");
			Assert.Equal(5, player.GetState());
		}
	}

	[Fact]
	public void ItemBoxesRefillRepairAndMakeInvincible()
	{
		// HYPER ARMOR at item data 2 selects effect time index 1.
		using (Play play = Play.Game(() => GameData.SetItemData(GameData.ITEM_TYPE.POWERUP, 0, 2)))
		{
			PlayerControll player = play.Player;
			GameParam.SetItemDropRate(10);
			System.Collections.Generic.HashSet<string> kinds = new System.Collections.Generic.HashSet<string>();
			// Up to 30 tries, stopping once all three box kinds have been seen.
			for (int i = 0; i < 30 && kinds.Count < 3; i++)
			{
				// Low life and a spent round make repair and refill visible when the matching box
				// is taken.
				player.mLife = 10;
				play.Do("press ButtonL", "release ButtonL", "frames 30");
				ItemManager.CheckDrop(player.transform.position);
				// The last Transform found is taken as the box just dropped.
				GameObject box = ((Transform)Object.FindObjectsOfType(typeof(Transform))[^1]).gameObject;
				string kind = box.name;
				kinds.Add(kind);
				play.Do("frames 1");
				// A box dropped at the player's position is picked up within a frame; a destroyed
				// object compares equal to null.
				Assert.True(box == null);
				if (kind == "ItemAMMO") Assert.Equal(player.mWeapon.GetAmmoCapacity(), player.mWeapon.GetAmmoCount());
				if (kind == "ItemARMOR") Assert.Equal(player.mLifeMax, player.mLife);
				if (kind == "ItemHYPER")
				{
					// At 50 frames per second the player should still be invincible five frames
					// before the effect time ends and no longer ten frames later.
					play.Do("frames " + (int)(GameParam.mListItemEffectTime[1] * 50 - 5));
					Assert.True(player.IsInvincible());
					play.Do("frames 10");
					Assert.False(player.IsInvincible());
				}
			}
			Assert.Equal(3, kinds.Count);
		}
	}
}
