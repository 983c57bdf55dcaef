/*
 * Builds the shop card for a consumable item, shows how many the player holds, and spends in-game
 * coins to buy one more. Setup creates the widgets and keeps the stock label and buy button in
 * fields. UpdateStatus later rewrites the count and enables or greys the button by comparing the
 * stock with GameParam.MAX_ITEM_NUM. A press buys through GameData, saves on success, and then
 * hands this item's type to StoreManager.UpdateStoreItemStatus.
 */
using UnityEngine;

/** アイテム */
public class StoreItemItem : StoreItem
{
	GameObject mObjSpriteButtonAction;
	UILabel mUILabelStock;

	public StoreItemItem(){}

	//------------------------------------------------------------
	/** セットアップ */
	public void Setup()
	{
		UIFont fontText = StoreManager.mFontText;
		UIFont fontStock = StoreManager.mFontStock;
		UIFont fontCoin = StoreManager.mFontCoin;
		UIAtlas atlas = StoreManager.mAtlas;

		GameObject objParent = this.transform.gameObject;

		// Setup reads the stock with ITEM_TYPE.CONSUME, while the press handler and UpdateStatus
		// read it with mStoreData.mType.
		int itemStock = GameData.GetItemData(GameData.ITEM_TYPE.CONSUME, this.mStoreData.mIndex );

		GameObject objSpriteFrame =
			UtilNgui.CreateSprite(
					atlas,
					UtilNgui.SPRITE_TYPE.SIMPLE,
					0,
					new Vector3( 0, 0, 0 ),
					"SpriteFrame",
					"seat_machine",
					objParent,
					Color.white
					);
				objSpriteFrame.transform.localScale = new Vector3( 528, 452, 1 );

		GameObject objSpriteTitle =
			UtilNgui.CreateSprite(
					atlas,
					UtilNgui.SPRITE_TYPE.SLICED,
					1,
					new Vector3( 0, 176, 0 ),
					"SpriteFrame",
					"window_shop_title",
					objParent,
					Color.white
					);
				objSpriteTitle.transform.localScale = new Vector3( 480, 64, 1 );

				GameObject objLabelName =
					UtilNgui.CreateLabelSimple(
						fontText,
						48,
						new Vector3( 0, 176, 0 ),
						2,
						480,
						"LableName",
						this.mStoreData.mItemName,
						objParent
					);

				GameObject objLabelCoin =
					UtilNgui.CreateLabelSimple(
						StoreManager.mFontCoin,
						64,
						new Vector3( -100, -166, 0 ),
						2,
						256,
						"LableCoin",
						string.Empty + this.mStoreData.mCoin.ToString( "N0" ),
						objParent
					);

					GameObject objSpriteCoin =
						UtilNgui.CreateSprite(
										atlas,
										UtilNgui.SPRITE_TYPE.SIMPLE,
										3,
										new Vector3( -208, -160, 0 ),
										"SpriteMoneyCoin",
										"money_coin",
										objParent,
										Color.white
										);
				GameObject objFrameStock =
					UtilNgui.CreateObject(
												new Vector3( 112, 128, 0 ),
												"FrameStock",
												objParent
												);

					GameObject objSpriteStock =
						UtilNgui.CreateSprite(
										atlas,
										UtilNgui.SPRITE_TYPE.SIMPLE,
										1,
										new Vector3( 0, 0, 0 ),
										"SpriteStock",
										"stock",
										objFrameStock,
										Color.white
										);
					// The format {0:000} pads to three digits, so a stock of 7 shows as 007;
					// values of 1000 or more keep all their digits.
					GameObject objLabelStock =	UtilNgui.CreateLabelSimple(
						fontStock,
						32,
						new Vector3( 80, 0, 0 ),
						2,
						80,
						"LableStock",
						string.Format( "{0:000}", itemStock ),
						objFrameStock
					);

				GameObject objLabelDescription =
					UtilNgui.CreateLabel(
						fontText,
						24,
						new Vector3( -196, 44, 0 ),
						2,
						240,
						"LableName",
						this.mStoreData.mDescription,
						objParent,
						Color.yellow,
						UIWidget.Pivot.Left,
						UILabel.Effect.Outline,
						Color.black
					);


				GameObject objSpriteButton =
					UtilNgui.CreateButton(
						atlas,
						2,
						new Vector3( 128, -160, 0 ),
						"ButtonBuy",
						"OnNguiButtonAction",
						"button_b_buy_off",
						objParent,
						objParent );

		// UpdateStatus reads these two fields, so it may only run after Setup.
		mUILabelStock	= objLabelStock.GetComponent<UILabel>();

		mObjSpriteButtonAction = objSpriteButton;
	}

	//------------------------------------------------------------
	/** 初期状態設定 */
	public override void InitState()
	{
	}

	//------------------------------------------------------------
	public override void LoopMainRunning()
	{
	}

	//------------------------------------------------------------
	/** ボタンアクション */
	private void OnNguiButtonAction()
	{
		Debug.Log( "OnButtonAction : " + this.mStoreData );

		int itemStock	= GameData.GetItemData( mStoreData.mType, mStoreData.mIndex );
		// At or above the cap nothing is bought and only the refusal sound plays; the refresh at
		// the end still runs.
		if ( itemStock >= GameParam.MAX_ITEM_NUM )
		{
			SoundManager.Play( SoundManager.SE.NO , 1.0f );
		}
		else
		{
			// The price is mStoreData.mCoin. GameData.Save runs only when TryPurchaseItem returns
			// true. On false, the YES sound plays and StoreManager.ShowDialog(true) is called
			// instead.
			bool result = GameData.TryPurchaseItem( mStoreData.mType, mStoreData.mIndex, mStoreData.mCoin );
			if ( result )
			{
				SoundManager.Play( SoundManager.SE.PURCHASE , 1.0f );
				GameData.Save();
			}
			else
			{
				SoundManager.Play( SoundManager.SE.YES, 1.0f );
				StoreManager.ShowDialog( true );
			}
		}

		// Runs after every press, whether or not a purchase happened.
		StoreManager.UpdateStoreItemStatus( mStoreData.mType );
	}

	//------------------------------------------------------------
	/** 状態更新 */
	public override void UpdateStatus()
	{
		int itemStock					= GameData.GetItemData( mStoreData.mType, mStoreData.mIndex );
		UIButton			buttonCtrl	= mObjSpriteButtonAction.GetComponent<UIButton>();
		UISprite			buttonSprite	= mObjSpriteButtonAction.GetComponentInChildren<UISprite>();
		// The sprite name is set to button_b_buy_off here and again in both branches, so only
		// isEnabled and the colour tell the two states apart.
		buttonSprite.spriteName = "button_b_buy_off";

		mUILabelStock.text = string.Format( "{0:000}", itemStock );
		// Full stock disables the button and tints it half grey (0.5, 0.5, 0.5). Below the cap it
		// is re-enabled in white, which undoes an earlier grey once the stock drops.
		if ( itemStock >= GameParam.MAX_ITEM_NUM )
		{
			mObjSpriteButtonAction.SetActive(true);
			buttonCtrl.isEnabled = false;
			buttonSprite.spriteName = "button_b_buy_off";
			buttonSprite.color = new Color( 0.5f, 0.5f, 0.5f );
		}
		else
		{
			buttonCtrl.isEnabled = true;
			buttonSprite.spriteName = "button_b_buy_off";
			buttonSprite.color = Color.white;
		}
	}

}
