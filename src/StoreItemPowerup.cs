/*
 * Builds the shop card for the hyper armor upgrade and buys its levels one at a time with coins.
 * The level is the stock count from GameData. UpdateStatus uses it to pick the next price from
 * mHyperCostList and rewrite the description with the matching effect time. It also lights that
 * many of the five stars and sets the button to buy, level-up or a greyed, disabled state. A press
 * calls GameData.TryPurchaseLevelup with the price UpdateStatus last stored, saves on success, and
 * then refreshes through StoreManager.
 */
using UnityEngine;
using System.Collections.Generic;

/** スーパーアーマー */
public class StoreItemPowerup : StoreItem
{
	//----------------------------------------------------
	// スーパーアーマー価格リスト
	public static List<int> mHyperCostList;
	/// <summary>
	/// Entry n is charged when the current level is n; for example, level 2 pays 200,000. The five
	/// entries match the level limit of 5 checked below.
	/// </summary>
	static StoreItemPowerup()
	{
		var list	= new List<int>();
		{
			list.Add(  20000 );
			list.Add(  60000 );
			list.Add( 200000 );
			list.Add( 400000 );
			list.Add( 600000 );
		}
		mHyperCostList = list;
	}

	private GameObject	objLabelCoin;
	private GameObject	objDescription;
	/// <summary>
	/// Set only by UpdateStatus, so it stays 0 until the first refresh and keeps its last value
	/// once the level reaches 5.
	/// </summary>
	private int			mPurchaseCoin;
	GameObject mObjButtonAction;
	GameObject [] mObjListStar;

	public StoreItemPowerup(){}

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
						"LableTitle",
						mStoreData.mItemName,
						objParent
					);
				GameObject objFrameParam =
					UtilNgui.CreateObject(
												new Vector3( 0, (0-48), 0 ),
												"objFrameParam",
												objParent
												);


						GameObject objSpriteFrameParam	= UtilNgui.CreateSprite(
								atlas,
								UtilNgui.SPRITE_TYPE.SIMPLE,
								2,
								new Vector3( 0, 0, 0 ),
								"SpriteFrameMobility",
								"gage_star_seat",
								objFrameParam,
								Color.white
								);

						GameObject objSpritePowerLogo	= UtilNgui.CreateSprite(
								atlas,
								UtilNgui.SPRITE_TYPE.SIMPLE,
								3,
								new Vector3( 0 - 116, 0, 0 ),
								"SpritePowerLogo",
								"logo_power",
								objFrameParam,
								Color.white
								);
								objSpritePowerLogo.transform.localScale = new Vector3( 84, 28, 1 );

				GameObject objFrameLevelPoint =
					UtilNgui.CreateObject(
												new Vector3( 0 - 26, 0, 0 ),
						"FrameLevelPoint",
						objFrameParam
						);

						// Exactly five stars are built, one per level, and UpdateStatus indexes
						// all five.
						GameObject[] objSpriteLevelPoints = new GameObject[5];
						for ( int i = 0; i < 5; i++ )
						{
							objSpriteLevelPoints[i]	=
								UtilNgui.CreateSprite(
												atlas,
												UtilNgui.SPRITE_TYPE.SIMPLE,
												3,
												new Vector3( 0 + ( i * 42 ), 0, 0 ),
												"Point",
												"gage_star",
												objFrameLevelPoint,
												Color.white
												);
						}

				GameObject objFrameCoin =
					UtilNgui.CreateObject(
												new Vector3( 0 - 196, 0 - 156, 0 ),
												"objFrameCoin",
												objParent
												);
				objLabelCoin =
					UtilNgui.CreateLabel(
						StoreManager.mFontCoin,
						64,
						new Vector3( 48, 0-8, 0 ),
						2,
						256,
						"LableCoin",
						string.Empty + mStoreData.mCoin.ToString( "N0" ),
						objFrameCoin,
						Color.white,
						UIWidget.Pivot.Left,
						UILabel.Effect.None,
						Color.white
					);

					GameObject objSpriteCoin =
						UtilNgui.CreateSprite(
										atlas,
										UtilNgui.SPRITE_TYPE.SIMPLE,
										3,
										new Vector3( 0 , 0, 0 ),
										"SpriteMoneyCoin",
										"money_coin",
										objFrameCoin,
										Color.white
										);

				objDescription =
					UtilNgui.CreateLabel(
						fontText,
						28,
						new Vector3( 0 - 196, 064, 0 ),
						2,
						360,
						"LableDescription",
						mStoreData.mDescription,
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
						new Vector3( 128, 0-160, 0 ),
						"ButtonBuy",
						"OnNguiButtonAction",
						"button_b_buy_off",
						objParent,
						objParent );

		mObjButtonAction	= objSpriteButton;
		mObjListStar		= objSpriteLevelPoints;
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
	private void OnNguiButtonAction()
	{
		Debug.Log( "action : " + this.mStoreData.mType );
		bool result = false;
		{
			int itemStock	= GameData.GetItemData( mStoreData.mType, mStoreData.mIndex );
			// At level 5 or above nothing is bought and no sound plays, but the refresh below
			// still runs.
			if ( itemStock < 5 )
			{
				result = GameData.TryPurchaseLevelup( mStoreData.mType, mStoreData.mIndex, mPurchaseCoin );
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
		}

		StoreManager.UpdateStoreItemStatus( mStoreData.mType );
	}

	//------------------------------------------------------------
	/** 状態更新 */
	public override void UpdateStatus()
	{
		int					itemStock	= GameData.GetItemData( mStoreData.mType, mStoreData.mIndex );
		UIButton			buttonCtrl	= mObjButtonAction.GetComponent<UIButton>();
		UISprite			buttonSprite= mObjButtonAction.GetComponentInChildren<UISprite>();

		UILabel				uiLabelCoin	= objLabelCoin.GetComponent<UILabel>();
		UILabel				uiDescript	= objDescription.GetComponent<UILabel>();

		// 現在のレベルで分岐
		if( itemStock < 5 )
		{
			// Level 2 gives a price of 200,000 and the effect time at index 2 of
			// GameParam.mListItemEffectTime. At level 5 or above this block is skipped, so the
			// label, description and mPurchaseCoin keep whatever they last held.
			uiLabelCoin.text = mHyperCostList[ itemStock ].ToString( "N0" );
       		mPurchaseCoin = mHyperCostList[ itemStock ];
			uiDescript.text = "Become invincible for " + GameParam.mListItemEffectTime[ itemStock ] + " seconds when you get an orange item box. Power up the hyper armor to extend its effective time.";
		}

		// 現在のレベルまで装甲を光らせる
		for( int i = 0; i < 5; i++ )
		{
			UISprite spriteCtrl	= mObjListStar[i].GetComponent<UISprite>();
			// Stars with an index below the level are opaque and the rest are transparent; level 3
			// shows stars 0, 1 and 2.
			if ( i < itemStock )
			{
				spriteCtrl.alpha = 1.0f;
			}
			else
			{
				spriteCtrl.alpha = 0.0f;
			}
		}

		// Level 0 shows the buy sprite, and levels 1 to 4 show an enabled white level-up sprite.
		// Level 5 or more shows the level-up sprite disabled and greyed to 0.5.
		if( itemStock == 0 )
		{
			mObjButtonAction.SetActive(true);
			buttonCtrl.isEnabled = true;
      		buttonSprite.spriteName = "button_b_buy_off";
		}
		else if ( itemStock < 5 )
		{
			buttonCtrl.isEnabled = true;
			buttonSprite.spriteName = "button_levelup_off";
			buttonSprite.color	= new Color( 1, 1, 1 );
		}
		else
		{
			buttonCtrl.isEnabled = false;
			buttonSprite.spriteName = "button_levelup_off";
			buttonSprite.color = new Color( 0.5f, 0.5f, 0.5f );
		}
	}

}
