/*
 * Builds the shop card for a machine, with star gauges for mobility and armor, three colour
 * buttons and a screenshot that follows the chosen colour. Prices come from the static
 * mBodyColorCostList, with one row per machine index and one column per colour. UpdateStatus
 * copies the price of the selected colour into mPurchaseCoin. The buy button has three outcomes:
 * it buys the machine, buys the selected colour of an owned machine, or equips an owned machine in
 * an owned colour. The colour buttons change mSelectColor and refresh through StoreManager. Setup
 * must run before UpdateStatus, which reads the widget fields Setup fills.
 */
using UnityEngine;
using System.Collections.Generic;

/** 機体 */
public class StoreItemMachine : StoreItem
{
	/// <summary>
	/// Indexed as [machine index][colour index]: the row is mStoreData.mIndex and the column is
	/// mSelectColor. A machine index outside 0 to 4 or a colour outside 0 to 2 throws on lookup.
	/// </summary>
	public static List<int[]> mBodyColorCostList;
	private GameObject		objLabelCoin;
	private int				mPurchaseCoin;
	GameObject mObjSpriteScreenshot;
	GameObject mObjSpriteStatusFrame;
	GameObject mObjSpriteStatusIcon;
	GameObject mObjSpriteButtonAction;
	UIButton mButtonColorA;
	UIButton mButtonColorB;
	UIButton mButtonColorC;
	int mSelectColor;

	public StoreItemMachine(){}

	//----------------------------------------------------
	// 機体カラー価格リスト
	static StoreItemMachine()
	{
		var list = new List<int[]>();
		{
			// Machine 0 costs 0 in colour 0. For example, machine 3 costs 2,000,000 in colour 0,
			// and each of its other two colours costs 40,000.
			list.Add( new int[]{      0, 40000, 40000 } );
			list.Add( new int[]{ 200000, 40000, 40000 } );
			list.Add( new int[]{ 600000, 40000, 40000 } );
			list.Add( new int[]{2000000, 40000, 40000 } );
			list.Add( new int[]{4800000, 40000, 40000 } );
		}
		mBodyColorCostList = list;
	}

	//------------------------------------------------------------
	/** セットアップ */
	public void Setup()
	{
		// Stays 0 until UpdateStatus fills it from the price table.
		this.mPurchaseCoin	= 0;

		UIFont fontText = StoreManager.mFontText;
		UIFont fontCoin = StoreManager.mFontCoin;
		UIAtlas atlas = StoreManager.mAtlas;
		// Starts from the colour stored as equipped for this machine, so the screenshot first
		// shows that colour.
		this.mSelectColor = GameData.GetEquipmentColor( mStoreData.mIndex );

		// The mMobility and mArmor fields of this entry give the number of stars drawn below.
		GameParam.MachineData machineData	= GameParam.mMachineData[ mStoreData.mIndex ];

		Debug.Log( machineData.mName );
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
				objSpriteFrame.transform.localScale = new Vector3( 640, 452, 1 );

				GameObject objLabelDescription =
					UtilNgui.CreateLabel(
						fontText,
						24,
						new Vector3( ( 0-90), 96, 0 ),
						2,
						360,
						"LableName",
						this.mStoreData.mDescription,
						objParent,
						Color.yellow,
						UIWidget.Pivot.Left,
						UILabel.Effect.Outline,
						Color.black
					);

				GameObject objFrameParam =
					UtilNgui.CreateObject(
												new Vector3( 96, 0-24, 0 ),
												"objFrameParam",
												objParent
												);
				GameObject objFrameParamMobility =
					UtilNgui.CreateObject(
												new Vector3( 0, 56, 0 ),
												"objFrameParamMobility",
												objFrameParam
												);
				GameObject objFrameParamArmor =
					UtilNgui.CreateObject(
												new Vector3( 0, 0, 0 ),
												"objFrameParamArmor",
												objFrameParam
												);
				GameObject objFrameParamColor =
					UtilNgui.CreateObject(
												new Vector3( 0, 0-56, 0 ),
												"objFrameParamColor",
												objFrameParam
												);

						GameObject objSpriteFrameMobility =
							UtilNgui.CreateSprite(
											atlas,
											UtilNgui.SPRITE_TYPE.SIMPLE,
											2,
											Vector3.zero,
											"SpriteFrameMobility",
											"gage_star_seat",
											objFrameParamMobility,
											Color.white
											);
						GameObject objSpriteFrameArmor =
							UtilNgui.CreateSprite(
											atlas,
											UtilNgui.SPRITE_TYPE.SIMPLE,
											2,
											Vector3.zero,
											"SpriteFrameArmor",
											"gage_star_seat",
											objFrameParamArmor,
											Color.white
											);
						GameObject objSpriteFrameColor =
							UtilNgui.CreateSprite(
											atlas,
											UtilNgui.SPRITE_TYPE.SIMPLE,
											2,
											Vector3.zero,
											"SpriteFrameColor",
											"gage_color",
											objFrameParamColor,
											Color.white
											);



						GameObject objSpriteMobilityLogo	= UtilNgui.CreateSprite(
								atlas,
								UtilNgui.SPRITE_TYPE.SIMPLE,
								3,
								new Vector3( 0 - 116, 0, 0 ),
								"SpriteMobilityLogo",
								"logo_Mobility",
								objFrameParamMobility,
								Color.white
								);
						objSpriteMobilityLogo.transform.localScale = new Vector3( 84, 28, 1 );
						GameObject objSpriteArmorLogo	= UtilNgui.CreateSprite(
								atlas,
								UtilNgui.SPRITE_TYPE.SIMPLE,
								3,
								new Vector3( 0 - 116, 0, 0 ),
								"SpriteArmorLogo",
								"logo_armor",
								objFrameParamArmor,
								Color.white
								);
						objSpriteArmorLogo.transform.localScale = new Vector3( 84, 28, 1 );

						GameObject objFrameMobilityPoint	= UtilNgui.CreateObject( new Vector3( 0 - 26, 0, 0 ), "FrameMobilityPoint", objFrameParamMobility );

						// Stars step 42 units to the right from their point frame at x -26, so
						// three stars sit at 0, 42 and 84.
						for ( int i = 0; i < machineData.mMobility; i++ )
						{
							GameObject objSpriteMobilityPoint	=
								UtilNgui.CreateSprite(
												atlas,
												UtilNgui.SPRITE_TYPE.SIMPLE,
												3,
												new Vector3( 0 + ( i * 42 ), 0, 0 ),
												"Point",
												"gage_star",
												objFrameMobilityPoint,
												Color.white
												);
						}
						GameObject objFrameArmorPoint		= UtilNgui.CreateObject( new Vector3( 0 - 26, 0 - (0), 0 ), "FrameArmorPoint", objFrameParamArmor );
						for ( int i = 0; i < machineData.mArmor; i++ )
						{
							GameObject objSpriteArmorPoint	=
								UtilNgui.CreateSprite(
												atlas,
												UtilNgui.SPRITE_TYPE.SIMPLE,
												3,
												new Vector3( 0 + ( i * 42 ), 0, 0 ),
												"Point",
												"gage_star",
												objFrameArmorPoint,
												Color.white
												);
						}

						// The three colour buttons sit at x -118, 0 and 118 in the colour row and
						// name OnNguiButtonColorA, B and C as their handlers.
						GameObject objSpriteButtonColorA =
							UtilNgui.CreateButton(
								atlas,
								4,
								new Vector3( 0 - 118, 0, 0 ),
								"ButtonColorA",
								"OnNguiButtonColorA",
								"gage_colorA",
								objFrameParamColor,
								objParent );
						GameObject objSpriteButtonColorB =
							UtilNgui.CreateButton(
								atlas,
								4,
								new Vector3( 0, 0, 0 ),
								"ButtonColorB",
								"OnNguiButtonColorB",
								"gage_colorB",
								objFrameParamColor,
								objParent );
						GameObject objSpriteButtonColorC =
							UtilNgui.CreateButton(
								atlas,
								4,
								new Vector3( 0 + 118, 0, 0 ),
								"ButtonColorC",
								"OnNguiButtonColorC",
								"gage_colorC",
								objFrameParamColor,
								objParent );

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
						StoreManager.mFontText,
						48,
						new Vector3( 0, 176, 0 ),
						2,
						480,
						"LableName",
						mStoreData.mItemName,
						objParent
					);

				// 0 - 196 - 52 puts the price group at x -248, y -156. The left-pivoted label sits
				// 48 units right of the coin icon.
				GameObject objFrameCoin =
					UtilNgui.CreateObject(
												new Vector3( 0 - 196-52, 0 - 156, 0 ),
												"objFrameCoin",
												objParent
												);
				// Kept in a field because UpdateStatus rewrites this text with the price of the
				// selected colour.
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

				// 128/4 is integer division, giving y 32.
				GameObject objFrameItemStatus =
					UtilNgui.CreateObject(
												new Vector3( 0 - 196+4, 128/4, 0 ),
												"objFrameItemStatus",
												objParent
												);

					// This locked sprite is the one stored in mObjSpriteStatusIcon; its parent
					// frame goes into mObjSpriteStatusFrame.
					GameObject objSpriteStatusFrame	= UtilNgui.CreateSprite(
											atlas,
											UtilNgui.SPRITE_TYPE.SIMPLE,
											2,
											new Vector3( 0, 0, 0 ),
											"SpriteItemStatus",
											"locked",
											objFrameItemStatus,
											Color.white
											);

					string screenShotSpriteName	=GetSpriteNameScreenShot( this.mSelectColor );
					GameObject objSpriteScreenShot	= UtilNgui.CreateSprite(
											atlas,
											UtilNgui.SPRITE_TYPE.SIMPLE,
											1,
											new Vector3( 0, 0, 0 ),
											"SpriteScreenShot",
											screenShotSpriteName,
											objFrameItemStatus,
											Color.white
											);
						objSpriteScreenShot.transform.localScale = new Vector3( 224, 224, 1 );


				int					itemStock	= GameData.GetItemData( mStoreData.mType, mStoreData.mIndex );
				string				buttonSpriteName	= (itemStock>0)?("button_"):("button_b_buy_off");

				GameObject objSpriteButton =
					UtilNgui.CreateButton(
						atlas,
						2,
						new Vector3( 128+44, 0-160, 0 ),
						"ButtonBuy",
						"OnNguiButtonAction",
						"button_b_buy_off",
						objParent,
						objParent );

		// UpdateStatus dereferences every field set here, so it must not run before Setup.
		this.mObjSpriteScreenshot	= objSpriteScreenShot;
		this.mObjSpriteStatusFrame	= objFrameItemStatus;
		this.mObjSpriteStatusIcon	= objSpriteStatusFrame;
		this.mObjSpriteButtonAction	= objSpriteButton;
		this.mButtonColorA			= objSpriteButtonColorA.GetComponent<UIButton>();
		this.mButtonColorB			= objSpriteButtonColorB.GetComponent<UIButton>();
		this.mButtonColorC			= objSpriteButtonColorC.GetComponent<UIButton>();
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
	private string GetSpriteNameScreenShot( int colorIndex )
	{
		// Joins mSpriteName and a two-digit colour index; for example, a base name ship with
		// colour 1 gives ship_01.
		return string.Format( "{0}_{1:00}", mStoreData.mSpriteName, colorIndex );
	}

	//------------------------------------------------------------
	/** ボタンアクション */
	private void OnNguiButtonAction()
	{
		Debug.Log( "OnButtonAction : " + this.mStoreData );

		// Chooses one of three actions: buy the machine when none is owned, buy the selected
		// colour when the machine is owned but that colour is not, or otherwise equip the machine
		// in that colour.
		int		itemStock		= GameData.GetItemData( mStoreData.mType, mStoreData.mIndex );
		bool	isPurchaseColor	= GameData.IsPurchaseMachineColor( mStoreData.mIndex, mSelectColor );

		if ( itemStock == 0 || isPurchaseColor == false )
		{
			bool	result	= false;
			if ( itemStock == 0 )
			{
				// The machine is charged mPurchaseCoin, the table price for the selected column;
				// for example, machine 1 in colour 0 costs 200,000.
				result = GameData.TryPurchaseItem( mStoreData.mType, mStoreData.mIndex, mPurchaseCoin );
			}
			else
			{
				// On success only the colour is equipped; the machine itself is not passed to
				// SetEquipment in this path.
				result = GameData.TryPurchaseColor( mStoreData.mIndex, mSelectColor, mPurchaseCoin );
				// 購入した色を装備する
				if ( result )
				{
					GameData.SetEquipmentColor( mStoreData.mIndex, mSelectColor );
				}
			}
			if ( result )
			{
				SoundManager.Play( SoundManager.SE.PURCHASE , 1.0f );
				GameData.Save();
			}
			else
			{
				// Failure plays YES and calls StoreManager.ShowDialog(true); nothing is saved.
				SoundManager.Play( SoundManager.SE.YES, 1.0f );
				StoreManager.ShowDialog( true );
			}
		}
		else
		{
			Debug.Log( "action : " + this.mStoreData.mType );
       		GameData.SetEquipment( this.mStoreData.mType, this.mStoreData.mIndex );
       		GameData.SetEquipmentColor( this.mStoreData.mIndex, mSelectColor );

			SoundManager.Play( SoundManager.SE.AIM_02 , 1.0f );
			// This path calls StoreManager.SetSave(true) instead of GameData.Save.
			StoreManager.SetSave( true );
		}

		StoreManager.UpdateStoreItemStatus( mStoreData.mType );
	}

	/// <summary>
	/// Shared by the three colour handlers. The colour's integer value becomes mSelectColor, which
	/// indexes both the price column and the screenshot name, so ITEM_COLOR values used here must
	/// lie in 0 to 2.
	/// </summary>
	private void OnNguiButtonColor( GameData.ITEM_COLOR color )
	{
		this.mSelectColor = (int)color;
		SoundManager.Play( SoundManager.SE.AIM_01 , 1.0f );
		StoreManager.UpdateStoreItemStatus( mStoreData.mType );
	}
	/// <summary>
	/// Each colour button also equips this vehicle in that colour when the colour is owned; an
	/// unowned colour is only selected, to be bought with the buy button.
	/// </summary>
	private void OnNguiButtonColorA()
	{
		// The refresh inside OnNguiButtonColor runs before the ownership check and the equip calls
		// below.
		OnNguiButtonColor( GameData.ITEM_COLOR.A );
		if ( GameData.IsPurchaseMachineColor( mStoreData.mIndex, mSelectColor ) == false )
		{
			return;
		}
		GameData.SetEquipment( this.mStoreData.mType, this.mStoreData.mIndex );
		GameData.SetEquipmentColor( this.mStoreData.mIndex, mSelectColor );
		SoundManager.Play( SoundManager.SE.AIM_02 , 1.0f );
		StoreManager.SetSave( true );
	}
	private void OnNguiButtonColorB()
	{
		OnNguiButtonColor( GameData.ITEM_COLOR.B );
		if ( GameData.IsPurchaseMachineColor( mStoreData.mIndex, mSelectColor ) == false )
		{
			return;
		}
		GameData.SetEquipment( this.mStoreData.mType, this.mStoreData.mIndex );
		GameData.SetEquipmentColor( this.mStoreData.mIndex, mSelectColor );
		SoundManager.Play( SoundManager.SE.AIM_02 , 1.0f );
		StoreManager.SetSave( true );
	}
	private void OnNguiButtonColorC()
	{
		OnNguiButtonColor( GameData.ITEM_COLOR.C );
		if ( GameData.IsPurchaseMachineColor( mStoreData.mIndex, mSelectColor ) == false )
		{
			return;
		}
		GameData.SetEquipment( this.mStoreData.mType, this.mStoreData.mIndex );
		GameData.SetEquipmentColor( this.mStoreData.mIndex, mSelectColor );
		SoundManager.Play( SoundManager.SE.AIM_02 , 1.0f );
		StoreManager.SetSave( true );
	}


	//------------------------------------------------------------
	/** 状態更新 */
	public override void UpdateStatus()
	{
		// 取得しているか
		int		itemStock	= GameData.GetItemData( mStoreData.mType, mStoreData.mIndex );
		// 現在装備しているか
		int		equipment	= GameData.GetEquipment( mStoreData.mType );

		int		colorIndex	= GameData.GetEquipmentColor( mStoreData.mIndex );
		bool	isPurchaseColor	= GameData.IsPurchaseMachineColor( mStoreData.mIndex, mSelectColor );

		UILabel	uiLabelCoin		= objLabelCoin.GetComponent<UILabel>();
       	// The price comes from the colour selected on entry, before the reset below may change
       	// mSelectColor.
       	uiLabelCoin.text		= mBodyColorCostList[ mStoreData.mIndex ][ mSelectColor ].ToString( "N0" );
		this.mPurchaseCoin		= mBodyColorCostList[ mStoreData.mIndex ][ mSelectColor ];


		UISprite				screenShotCtrl 	= mObjSpriteScreenshot.GetComponent<UISprite>();
		Debug.Log( "name" + mStoreData.mItemName + " idx:" + mStoreData.mIndex + " equipment:" + equipment );
		Debug.Log( "color" + isPurchaseColor + " selectcolor:" + mSelectColor );

		// On a card that is not the equipped machine, an unbought selected colour falls back to
		// the stored colour and is then treated as bought. So an owned machine reaches the first
		// branch only when it is the equipped one. Example: machine 2 is owned and not equipped,
		// and colour 2 is selected but unbought; mSelectColor returns to the stored colour and the
		// last branch runs.
		if ( (mStoreData.mIndex != equipment) && (isPurchaseColor == false) )
		{
			mSelectColor = GameData.GetEquipmentColor( mStoreData.mIndex );
			isPurchaseColor = true;
			screenShotCtrl.spriteName = GetSpriteNameScreenShot( this.mSelectColor );
		}

		screenShotCtrl.spriteName = GetSpriteNameScreenShot( this.mSelectColor );

		UISprite	statusCtrl		= mObjSpriteStatusIcon.GetComponent<UISprite>();
		UIButton	buttonCtrl		= mObjSpriteButtonAction.GetComponent<UIButton>();
		UISprite	buttonSprite		= mObjSpriteButtonAction.GetComponentInChildren<UISprite>();
		UIAtlas.Sprite	spriteInfo	= null;


		// 取得していない or 現在選択中の機体だが色を持っていない
		if ( ( itemStock == 0 ) || ( isPurchaseColor == false ) )
		{
			if ( itemStock == 0 )
			{
				mButtonColorA.isEnabled = false;
				mButtonColorB.isEnabled = false;
				mButtonColorC.isEnabled = false;
			}
			else
			{
				mButtonColorA.isEnabled = true;
				mButtonColorB.isEnabled = true;
				mButtonColorC.isEnabled = true;
			}
			mObjSpriteButtonAction.SetActive(true);
			buttonCtrl.isEnabled = true;
			statusCtrl.spriteName = "locked";
			spriteInfo	= StoreManager.mAtlas.GetSprite( statusCtrl.spriteName );
			// Scales the icon to the atlas sprite's outer width and height so it shows at its
			// sprite size; each branch repeats this after changing the sprite name.
			mObjSpriteStatusIcon.transform.localScale = new Vector3( spriteInfo.outer.width, spriteInfo.outer.height, 0 );
			statusCtrl.color = Color.white;
			buttonSprite.spriteName = "button_b_buy_off";

			screenShotCtrl.color	= new Color( 0.5f, 0.5f, 0.5f );

		}
		// 取得していて現在選択中の場合
		else if ( ( isPurchaseColor == true ) && ( mStoreData.mIndex == equipment ) )
		{
			mButtonColorA.isEnabled = true;
			mButtonColorB.isEnabled = true;
			mButtonColorC.isEnabled = true;
			mObjSpriteButtonAction.SetActive(true);
			buttonCtrl.isEnabled = false;
			statusCtrl.spriteName = "active";
			statusCtrl.color = Color.white;
			spriteInfo	= StoreManager.mAtlas.GetSprite( statusCtrl.spriteName );
			mObjSpriteStatusIcon.transform.localScale = new Vector3( spriteInfo.outer.width, spriteInfo.outer.height, 0 );
			buttonSprite.spriteName = "button_b_use";

			screenShotCtrl.color	= new Color( 1, 1, 1 );
		}
		// 取得していて現在選択中でない場合
		else
		{
			// In this branch the machine is owned, the colour counts as bought and the machine is
			// not the equipped one, so this test always holds and the colour buttons are switched
			// off.
			if ( mStoreData.mIndex != equipment )
			{
				mButtonColorA.isEnabled = false;
				mButtonColorB.isEnabled = false;
				mButtonColorC.isEnabled = false;
			}
			mObjSpriteButtonAction.SetActive(true);
			buttonCtrl.isEnabled = true;
			statusCtrl.spriteName = "active";
			// Color.clear hides the active icon while keeping its size; a press from this state
			// takes the equip path of OnNguiButtonAction.
			statusCtrl.color = Color.clear;
			spriteInfo	= StoreManager.mAtlas.GetSprite( statusCtrl.spriteName );
			mObjSpriteStatusIcon.transform.localScale = new Vector3( spriteInfo.outer.width, spriteInfo.outer.height, 0 );
			buttonSprite.spriteName = "button_b_use";

			screenShotCtrl.color	= new Color( 1, 1, 1 );
		}

	}
}
