/*
 * Builds the shop card for a coin pack and turns a press of its buy button into a Google Play
 * in-app purchase. Setup lays out the frame, title bar, name, description, price and buy button
 * under this object. It reads fonts and the atlas from StoreManager's static fields, so those must
 * be set before Setup runs. The product is chosen from mStoreData.mIndex, and after each press
 * GameData.mCoin is copied into mNowCoin and saved.
 */
using UnityEngine;


/** コイン */
public class StoreItemCoin : StoreItem
{
	public StoreItemCoin(){}

	//------------------------------------------------------------
	/** セットアップ */
	public void Setup()
	{
		UIFont fontText = StoreManager.mFontText;
		UIFont fontCoin = StoreManager.mFontCoin;
		UIAtlas atlas = StoreManager.mAtlas;

		GameObject objParent = this.transform.gameObject;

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

		// 型番
		GameObject objSpriteTitle =
			UtilNgui.CreateSprite(
										atlas,
										UtilNgui.SPRITE_TYPE.SLICED,
										1,
										new Vector3( 0, 180, 0 ),
										"SpriteFrame",
										"window_shop_title",
										objParent,
										Color.white
										);
											objSpriteTitle.transform.localScale = new Vector3( 480, 64, 1 );


				// The name label is placed at the same point as the title bar, so the item name is
				// drawn on top of it.
				GameObject objLabelName =
					UtilNgui.CreateLabelSimple(
						fontText,
						48,
						new Vector3( 0, 180, 0 ),
						2,
						480,
						"LableName",
						mStoreData.mItemName,
						objParent
					);

				GameObject objLabelDescription =
					UtilNgui.CreateLabel(
						fontText,
						36,
						new Vector3( -196, 44, 0 ),
						2,
						384,
						"LableName",
						this.mStoreData.mDescription,
						objParent,
						Color.yellow,
						UIWidget.Pivot.Left,
						UILabel.Effect.Outline,
						Color.black
					);

				// N0 adds group separators and no decimals, so a price of 40000 shows as 40,000 in
				// a culture that groups with commas.
				GameObject objLabelCoin =
					UtilNgui.CreateLabelSimple(
						StoreManager.mFontCoin,
						64,
						new Vector3( -100, -152, 0 ),
						2,
						256,
						"LableCoin",
						string.Empty + mStoreData.mCoin.ToString( "N0" ),
						objParent
					);

					GameObject objSpriteCoin =
						UtilNgui.CreateSprite(
										atlas,
										UtilNgui.SPRITE_TYPE.SIMPLE,
										3,
										new Vector3( -208, -144, 0 ),
										"SpriteMoneyCoin",
										"money_coin",
										objParent,
										Color.white
										);


				// The handler is named only by the string OnNguiButtonAction, so renaming that
				// private method means changing this string as well.
				GameObject objSpriteButton =
					UtilNgui.CreateButton(
						atlas,
						2,
						new Vector3( 126, -140, 0 ),
						"ButtonBuy",
						"OnNguiButtonAction",
						"button_b_buy_off",
						objParent,
						objParent );
					StoreItem button = objSpriteButton.AddComponent< StoreItem >();


		// bind init
		button = this;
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

	private void OnNguiButtonAction()
	{
		// Only indices 0 to 3 map to a product. Any other index starts no purchase, but the coin
		// copy and save below still run.
		switch( this.mStoreData.mIndex )
		{
			case 0: GoogleIAB.purchaseProduct(GameDefine.ANDROID_PURCHASE_COINS01); break;
			case 1: GoogleIAB.purchaseProduct(GameDefine.ANDROID_PURCHASE_COINS02); break;
			case 2: GoogleIAB.purchaseProduct(GameDefine.ANDROID_PURCHASE_COINS03); break;
			case 3: GoogleIAB.purchaseProduct(GameDefine.ANDROID_PURCHASE_COINS04); break;
		}
		GameData.mNowCoin = GameData.mCoin;
		GameData.Save();
	}
}
