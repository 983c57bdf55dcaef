/*
 * Drives the menu scene end to end through Play, which resets the listed statics, points saved
 * preferences at a temporary file and runs text commands such as clicks and frame steps. Each test
 * opens a Play in a using block, so disposal checks that no engine errors were logged. The
 * optional before callback runs after GameData.Init and before the scene starts, which lets a test
 * set coins or the menu's start state. Assertions compare shop labels, sprites and button states
 * with the values stored in GameData, and one test opens a second Play on the same preferences
 * file to check what survives a restart.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Gives a balance of ten million, large enough for the purchases below, so each expected
	/// balance is 10,000,000 minus the prices spent.
	/// </summary>
	static void Rich() { GameData.SetCoin(10000000); }

	[Fact]
	public void TitleOpensTheShopAndStartsGames()
	{
		using (Play play = new Play("SceneMenu"))
		{
			play.Do("click TitleButtonShop");
			Assert.True(play.Active("PanelShop"));
			Assert.False(play.Active("PanelTitle"));
			// The extra frame lets the level load take effect before the loaded level name is
			// read.
			play.Do("click ShopButtonBack", "click TitleButtonSurvival", "frames 1");
			Assert.Equal("SceneGame", Engine.loadedLevelName);
			Assert.True(GameParam.IsSurvivalMode());
			play.Do("click PauseButtonRestart");
			Assert.True(GameParam.IsSurvivalMode());
			// The start state is set while in the game scene; the following restart runs with it,
			// and only the error check in Dispose judges the result.
			SceneMenu.SetStateStart(SceneMenu.STATE_SHOP);
			play.Do("click PauseButtonRestart");
		}
		// Setting STATE_SHOP in before, ahead of Program.Start, makes the menu open straight on
		// the shop panel.
		using (Play play = new Play("SceneMenu", before: () => SceneMenu.SetStateStart(SceneMenu.STATE_SHOP)))
		{
			Assert.True(play.Active("PanelShop"));
			play.Do("click ShopButtonBack", "click TitleButtonStart", "frames 1");
			// The normal Start button leads to a game that is not in survival mode.
			Assert.False(GameParam.IsSurvivalMode());
			play.Do("click PauseButtonRestart", "frames 1");
		}
	}

	[Fact]
	public void CategoriesSwitchListsAndTitle()
	{
		using (Play play = new Play("SceneMenu", before: () => SceneMenu.SetStateStart(SceneMenu.STATE_SHOP)))
		{
			// The same sprite is read after each click, because one title sprite changes its name
			// per category.
			UISprite title = play.Find<UISprite>("SpriteTitleCategory");
			play.Do("click ButtonCategoryWeapon");
			Assert.Equal("category_weapon", title.spriteName);
			// Active relies on GameObject.Find, which finds only active objects, so each category
			// shows its own list root and hides the others.
			Assert.True(play.Active("01_weapon") && play.Active("CHAINSAW") && !play.Active("00_machine"));
			play.Do("click ButtonCategoryItem");
			Assert.Equal("category_item", title.spriteName);
			Assert.True(play.Active("HYPER ARMOR") && play.Active("RESURRECTION"));
			play.Do("click ButtonCategoryCoin");
			Assert.Equal("category_coin", title.spriteName);
			Assert.True(play.Active("COIN PACK 4") && !play.Active("02_item"));
			play.Do("click ButtonCategoryMachine");
			Assert.Equal("category_machine", title.spriteName);
			Assert.True(play.Active("GUARDIAN"));
		}
	}

	[Fact]
	public void MachineIsBoughtColouredAndEquipped()
	{
		using (Play play = new Play("SceneMenu", before: Rich))
		{
			play.Do("click TitleButtonShop", "click PHANTOM/ButtonBuy");
			// PHANTOM costs 200,000, leaving 9,800,000.
			Assert.Equal(10000000 - 200000, GameData.GetCoin());
			// Buying only marks machine 1 as owned; the equipped machine stays 0 until the next
			// click.
			Assert.Equal(1, GameData.GetItemData(GameData.ITEM_TYPE.MACHINE, 1));
			Assert.Equal(0, GameData.GetEquipment(GameData.ITEM_TYPE.MACHINE));
			// A second click on the same button equips the machine that is now owned.
			play.Do("click PHANTOM/ButtonBuy");
			Assert.Equal(1, GameData.GetEquipment(GameData.ITEM_TYPE.MACHINE));
			Assert.Equal("active", play.Find<UISprite>("PHANTOM/objFrameItemStatus/SpriteItemStatus").spriteName);
			// The formerly equipped machine's status sprite is made transparent rather than given
			// another sprite name.
			Assert.Equal(Color.clear, play.Find<UISprite>("GENERAL/objFrameItemStatus/SpriteItemStatus").color);

			// colour B: shown at its price but not worn, bought and worn; an owned colour is worn at a click
			play.Do("click PHANTOM/objFrameParam/objFrameParamColor/ButtonColorB");
			// Choosing an unowned colour shows its price with thousands separators and marks the
			// machine locked without changing the worn colour.
			Assert.Equal("40,000", play.Text("PHANTOM/objFrameCoin/LableCoin"));
			Assert.Equal("locked", play.Find<UISprite>("PHANTOM/objFrameItemStatus/SpriteItemStatus").spriteName);
			Assert.Equal(0, GameData.GetEquipmentColor(1));
			play.Do("click PHANTOM/ButtonBuy");
			// The colour adds 40,000 to the 200,000 machine, 240,000 in all.
			Assert.Equal(10000000 - 240000, GameData.GetCoin());
			Assert.True(GameData.IsPurchaseMachineColor(1, 1));
			Assert.Equal(1, GameData.GetEquipmentColor(1));
			Assert.Equal("active", play.Find<UISprite>("PHANTOM/objFrameItemStatus/SpriteItemStatus").spriteName);
			// With the machine and the chosen colour both owned and worn, the buy button is
			// disabled.
			Assert.False(play.Find<UIButton>("PHANTOM/ButtonBuy").isEnabled);
			play.Do("click PHANTOM/objFrameParam/objFrameParamColor/ButtonColorA");
			Assert.Equal(0, GameData.GetEquipmentColor(1));
		}
	}

	[Fact]
	public void ShortCoinsOpenTheDialog()
	{
		// 1,000 coins is less than PHANTOM's 200,000 price.
		using (Play play = new Play("SceneMenu", before: () => GameData.SetCoin(1000)))
		{
			play.Do("click TitleButtonShop", "click PHANTOM/ButtonBuy");
			// The balance is untouched; the short-coins dialog opens instead.
			Assert.Equal(1000, GameData.GetCoin());
			Assert.True(StoreManager.IsShowDialog() && play.Active("ButtonDialogYes"));
			// While the dialog is open, category and Back clicks leave the machine list and shop
			// panel in place.
			play.Do("click ButtonCategoryWeapon", "click ShopButtonBack");
			Assert.True(play.Active("00_machine") && play.Active("PanelShop"));
			play.Do("click ButtonDialogNo");
			Assert.False(StoreManager.IsShowDialog() || play.Active("ButtonDialogYes"));
			Assert.True(play.Active("00_machine"));
			// Yes on the dialog switches the shop to the coin category.
			play.Do("click ELEPHANT/ButtonBuy", "click ButtonDialogYes");
			Assert.False(StoreManager.IsShowDialog());
			Assert.True(play.Active("03_coin") && !play.Active("00_machine"));
		}
	}

	[Fact]
	public void WeaponLevelsUpToFiveStarsAndSwordIsBoughtOnce()
	{
		using (Play play = new Play("SceneMenu", before: Rich))
		{
			// SHOTGUN's first purchase costs 4,000.
			play.Do("click TitleButtonShop", "click ButtonCategoryWeapon", "click SHOTGUN/ButtonBuy");
			int coin = 10000000 - 4000;
			Assert.Equal(coin, GameData.GetCoin());
			// The second click equips the bought shotgun as left arm item 2.
			play.Do("click SHOTGUN/ButtonBuy");
			Assert.Equal(2, GameData.GetEquipment(GameData.ITEM_TYPE.ARM_L));
			// Each further click is a level-up whose price is shown first; four of them spend
			// 12,000 + 40,000 + 90,000 + 300,000, so with the purchase 446,000 in all.
			foreach (int price in new[] { 12000, 40000, 90000, 300000 })
			{
				Assert.Equal(price.ToString("N0"), play.Text("SHOTGUN/objFrameCoin/LableCoin"));
				play.Do("click SHOTGUN/ButtonBuy");
				coin -= price;
				Assert.Equal(coin, GameData.GetCoin());
			}
			Assert.Equal(5, GameData.GetItemData(GameData.ITEM_TYPE.ARM_L, 2));
			// Item data 5 corresponds to level L04.
			Assert.Equal(GameData.LEVEL.L04, GameData.GetWeaponLevel(2));
			Assert.False(play.Find<UIButton>("SHOTGUN/ButtonBuy").isEnabled);
			// At the top level the fifth level-point sprite is fully opaque.
			Assert.Equal(1f, GameObject.Find("SHOTGUN/objFrameParam/FrameLevelPoint").GetComponentsInChildren<UISprite>()[4].alpha);

			// DRILL costs 20,000.
			play.Do("click DRILL/ButtonBuy");
			coin -= 20000;
			Assert.Equal(coin, GameData.GetCoin());
			// The second click equips it and the third spends nothing, so the drill is owned once
			// with item data 1.
			play.Do("click DRILL/ButtonBuy", "click DRILL/ButtonBuy");
			Assert.Equal(coin, GameData.GetCoin());
			Assert.Equal(1, GameData.GetItemData(GameData.ITEM_TYPE.ARM_R, 3));
			Assert.Equal(3, GameData.GetEquipment(GameData.ITEM_TYPE.ARM_R));
		}
	}

	[Fact]
	public void HyperArmorLevelsUpAndShowsItsTime()
	{
		using (Play play = new Play("SceneMenu", before: Rich))
		{
			play.Do("click TitleButtonShop", "click ButtonCategoryItem");
			// Five clicks take HYPER ARMOR from level 1 to 5, spending 1,280,000 in all.
			for (int level = 1; level <= 5; level++)
			{
				play.Do("click HYPER ARMOR/ButtonBuy");
				Assert.Equal(level, GameData.GetItemData(GameData.ITEM_TYPE.POWERUP, 0));
				// The description shows the effect time at index level; at level 5 it is not
				// checked.
				if (level < 5) Assert.Contains(" " + GameParam.mListItemEffectTime[level] + " seconds", play.Text("LableDescription"));
			}
			Assert.Equal(10000000 - 1280000, GameData.GetCoin());
			Assert.False(play.Find<UIButton>("HYPER ARMOR/ButtonBuy").isEnabled);
		}
	}

	[Fact]
	public void ConsumablesStockUpToTheLimit()
	{
		using (Play play = new Play("SceneMenu", before: Rich))
		{
			play.Do("click TitleButtonShop", "click ButtonCategoryItem");
			// MAX_ITEM_NUM purchases at 1,000 each fill the stock to its limit.
			for (int i = 0; i < GameParam.MAX_ITEM_NUM; i++) play.Do("click RESURRECTION/ButtonBuy");
			Assert.Equal(GameParam.MAX_ITEM_NUM, GameData.GetItemData(GameData.ITEM_TYPE.CONSUME, 3));
			// The stock label is padded to three digits.
			Assert.Equal("099", play.Text("RESURRECTION/FrameStock/LableStock"));
			Assert.False(play.Find<UIButton>("RESURRECTION/ButtonBuy").isEnabled);
			// A click at the limit spends nothing, as the balance check after it shows.
			play.Do("click RESURRECTION/ButtonBuy");
			Assert.Equal(10000000 - 1000 * GameParam.MAX_ITEM_NUM, GameData.GetCoin());
		}
	}

	[Fact]
	public void CoinPackIsPaidOnlyWhenTheBillingSaysSo()
	{
		using (Play play = new Play("SceneMenu"))
		{
			// Play answers billing as unpaid, so the request is only written to output and no
			// coins are added.
			play.Do("click TitleButtonShop", "click ButtonCategoryCoin", "click COIN PACK 2/ButtonBuy");
			Assert.Contains("billing: coins02 unpaid", play.Take());
			Assert.Equal(0, GameData.GetCoin());
			// With billing answered as paid, pack 2 credits mItemCoinsCostList[1], 65,000, and
			// saves it under "coin".
			GoogleIAB.AnswerPaidForTest(true);
			play.Do("click COIN PACK 2/ButtonBuy");
			Assert.Equal(StoreManager.mItemCoinsCostList[1], GameData.GetCoin());
			Assert.Equal(65000, PlayerPrefs.GetInt("coin"));
		}
	}

	[Fact]
	public void ProgressOutlivesTheProcessAndTheBalanceRolls()
	{
		// The path is kept outside the first Play so the second can load the same saved progress.
		string prefs;
		using (Play play = new Play("SceneMenu", before: Rich))
		{
			prefs = play.Prefs;
			// the label lands on the balance when a purchase comes during a roll
			play.Do("click TitleButtonShop", "click ButtonCategoryItem", "click ITEM DROP UP/ButtonBuy", "click ButtonCategoryMachine", "click HAWK/ButtonBuy", "click HAWK/ButtonBuy");
			// One frame into the roll, the label lies strictly between the old balance and the new
			// one.
			play.Do("frames 1");
			int shown = int.Parse(play.Text("ShopLabelCoin").Replace(",", ""));
			Assert.True(shown < 10000000 && shown > GameData.GetCoin());
			// Thirty frames are enough for the label to settle on the real balance.
			play.Do("frames 30");
			Assert.Equal(GameData.GetCoin().ToString("N0"), play.Text("ShopLabelCoin"));
			play.Do("click ShopButtonBack");
		}
		// Passing the path keeps the file, since Play deletes only a fresh temporary file; statics
		// are reset, so all values here come from the file.
		using (Play play = new Play("SceneMenu", prefs))
		{
			play.Do("click TitleButtonShop");
			// 10,000,000 − 2,000,000 − 500 = 7,997,500.
			Assert.Equal(10000000 - 2000000 - 500, GameData.GetCoin());
			Assert.Equal(3, GameData.GetEquipment(GameData.ITEM_TYPE.MACHINE));
			Assert.Equal(1, GameData.GetItemData(GameData.ITEM_TYPE.CONSUME, 1));
			Assert.Equal(1, GameData.GetItemData(GameData.ITEM_TYPE.ARM_L, 0));
			Assert.Equal(GameData.GetCoin().ToString("N0"), play.Text("ShopLabelCoin"));
		}
		// Nothing else removes a file passed in, so the test deletes it.
		File.Delete(prefs);
	}

	[Fact]
	public void LetterboxAndScrollViewportFollowTheScreen()
	{
		using (Play play = new Play("SceneMenu"))
		{
			// The left letterbox is scaled to 88 by 640.
			Assert.Equal(new Vector3(88, 640, 1), GameObject.Find("LeftLetterbox").transform.localScale);
			play.Do("click TitleButtonShop", "frames 1");
			Camera scroll = play.Find<Camera>("CameraScroll");
			// The scroll viewport is 960 of 1,136 units wide and centred, so x = 0.5 − 480/1136 ≈
			// 0.0775; it spans the middle 75% of the height from 0.125.
			Assert.True(scroll.rect == new Rect(0.5f - 480f / 1136, 0.125f, 960f / 1136, 0.75f));
			Assert.Equal(0.75f, scroll.orthographicSize);
		}
	}
}
