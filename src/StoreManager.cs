/*
 * Builds and runs an in-game store screen from static state. Awake loads the store data, registers
 * the purchase handler and finds scene objects by name. It also creates one empty container per
 * category and a dialog container under the shop panel. Start then fills those containers with
 * item components, refreshes their status and shows only the machine list. Static methods let
 * other code switch categories, show or hide a modal dialog that blocks buttons and scrolling, and
 * refresh item status by type. A successful in-app purchase adds coins and saves game data.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoreManager : MonoBehaviour {

	// ----------------------------------
	// define
	//
	public enum SPRITE_TYPE {
		SIMPLE,
		TILED,
		SLICED
	}
	
	public enum CATEGORY {
		MACHINE,
		WEAPON,
		ITEM,
		COIN
	}
	
	// ----------------------------------
	// coin list
	//
	public static List<int> mItemCoinsCostList = new List<int>
	{
	    11000, 65000, 150000, 380000
	};
	
	// ----------------------------------
	// param
	//
	static bool mIsSave = false;
	/// <summary>
	/// Holds the last value given to ShowDialog; ResetParam clears it together with mIsSave.
	/// </summary>
	static bool mIsShowDialog = false;
	
	// ----------------------------------
	// object
	//
	static GameObject mObjCameraScroll = null;
	static UIDraggableCamera mUIDraggableCamera = null;
	static GameObject mObjPanel = null;
	static GameObject mObjListMachine = null;
	static GameObject mObjListWeapon = null;
	static GameObject mObjListItem = null;
	static GameObject mObjListCoin = null;
	static GameObject mObjDialog = null;
	static GameObject mObjButtonCategoryMachine = null;
	static GameObject mObjButtonCategoryWeapon = null;
	static GameObject mObjButtonCategoryItem = null;
	static GameObject mObjButtonCategoryCoin = null;
	/// <summary>
	/// Single receiver for SendMessageToTarget; while it is null, messages are dropped.
	/// </summary>
	static GameObject mObjTargetSendMessage = null;
	
	/// <summary>
	/// Uniform scale computed once by SetScaleRoot; its x also feeds UtilNgui.mScale and the panel
	/// offset in Start.
	/// </summary>
	static Vector3 mScaleRoot = new Vector3();

	static GameObject mObjTitleCategory = null;
	static UISprite mSpriteTitleCategory = null;

	/// <summary>
	/// Public so code outside this class can read the atlas and fonts looked up in Awake.
	/// </summary>
	public static GameObject mObjAtlas = null;
	public static UIAtlas mAtlas = null;
	public static GameObject mObjFont = null;
	public static UIFont mFontText = null;
	public static UIFont mFontStock = null;
	public static UIFont mFontCoin = null;

	public static StoreDataLoader mLoader = null;
	
	void Awake() {
		mLoader = new StoreDataLoader();
		mLoader.load();

		// 課金の応答
		GoogleIAB.purchaseSucceededEvent -= OnPurchaseSucceeded;
		// The removal on the line before keeps this static handler registered once, even if Awake
		// runs again on a later scene load.
		GoogleIAB.purchaseSucceededEvent += OnPurchaseSucceeded;
		
		mObjCameraScroll = GameObject.Find("CameraScroll");
		mUIDraggableCamera = mObjCameraScroll.GetComponent<UIDraggableCamera>();

		mObjButtonCategoryMachine = GameObject.Find("ButtonCategoryMachine");
		mObjButtonCategoryWeapon = GameObject.Find("ButtonCategoryWeapon");
		mObjButtonCategoryItem = GameObject.Find("ButtonCategoryItem");
		mObjButtonCategoryCoin = GameObject.Find("ButtonCategoryCoin");

		mObjTitleCategory = GameObject.Find("SpriteTitleCategory");
		mSpriteTitleCategory = mObjTitleCategory.GetComponent<UISprite>();

		// Must run before the next line, which copies the computed x scale into UtilNgui.
		SetScaleRoot();
		UtilNgui.mScale = mScaleRoot.x;
		
		mObjPanel = GameObject.Find( "PanelShopItem" );
		mObjPanel.transform.position = new Vector3(0, 0, 0);
		
		mObjAtlas = GameObject.Find("AtlasShop");
		mAtlas = mObjAtlas.GetComponent<UIAtlas>();
		GameObject objFont = GameObject.Find("FontMoneyShop");
		mFontCoin = objFont.GetComponent<UIFont>();
		GameObject objFontText = GameObject.Find("FontDroidSansShop");
		mFontText = objFontText.GetComponent<UIFont>();
		GameObject objFontStock = GameObject.Find("FontStock");
		mFontStock = objFontStock.GetComponent<UIFont>();
		
		// The dialog sits at z -10, in front of the lists at z 0, and is filled and hidden by
		// CreateDialog in Start.
		mObjDialog = UtilNgui.CreateObject(new Vector3(0, 0, -10), "ObjDialogFrame", mObjPanel);
		mObjListMachine = UtilNgui.CreateObject(new Vector3(0, 0, 0), "00_machine", mObjPanel);
		mObjListWeapon = UtilNgui.CreateObject(new Vector3(0, 0, 0), "01_weapon", mObjPanel);
		mObjListItem = UtilNgui.CreateObject(new Vector3(0, 0, 0), "02_item", mObjPanel);
		mObjListCoin = UtilNgui.CreateObject(new Vector3(0, 0, 0), "03_coin", mObjPanel);
	}
	
	void Start() {
		// Start runs after every Awake, so the atlas, fonts, loader data and containers it uses
		// are already set.
		CreateDialog();
		CreateItemListMachine();
		CreateItemListWeapon();
		CreateItemListItem();
		CreateItemListCoin();

		// These refreshes run while all four lists are still active, because
		// GetComponentsInChildren without includeInactive skips inactive objects. Later calls
		// reach only the items in the list currently shown.
		UpdateStoreItemStatus(GameData.ITEM_TYPE.MACHINE);
		UpdateStoreItemStatus(GameData.ITEM_TYPE.ARM_L);
		UpdateStoreItemStatus(GameData.ITEM_TYPE.ARM_R);
		UpdateStoreItemStatus(GameData.ITEM_TYPE.CONSUME);
		UpdateStoreItemStatus(GameData.ITEM_TYPE.POWERUP);
		UpdateStoreItemStatus(GameData.ITEM_TYPE.COIN);

		mObjListMachine.SetActive(true);
		mObjListWeapon.SetActive(false);
		mObjListItem.SetActive(false);
		mObjListCoin.SetActive(false);
		
		mObjPanel.transform.localScale = new Vector3(1.00f, 1.00f, 1.00f);
		// With the root scale of 0.003125, the panel moves down by 1280 * 0.003125 = 4 units.
		mObjPanel.transform.Translate(new Vector3(0, -1280, 0) * mScaleRoot.x);
	}
	
	/// <summary>
	/// Sends only the message name, with no argument, to the registered target, or does nothing
	/// when none is registered.
	/// </summary>
	public static void SendMessageToTarget(string message, System.Object val) {
		if(mObjTargetSendMessage != null) {
			mObjTargetSendMessage.SendMessage(message);
		}
	}
	
	public static void SetTargetSendMessage(GameObject obj) {
		mObjTargetSendMessage = obj;
	}
	
	public void CreateDialog() {
		// Layered by depth: the half-transparent black fade at 10 is stretched to 1040 by 800, the
		// plate is at 11, and both buttons are at 12 so they draw on top.
		GameObject objFade = UtilNgui.CreateSprite(mAtlas, UtilNgui.SPRITE_TYPE.SLICED, 10, new Vector3(0, 0, 0), "SpriteDialogFade", "block_white", mObjDialog, new Color(0.00f, 0.00f, 0.00f, 0.50f));
		objFade.transform.localScale = new Vector3(1040, 800, 1);
		
		GameObject objPlate = UtilNgui.CreateSprite(mAtlas, UtilNgui.SPRITE_TYPE.SIMPLE, 11, new Vector3(0, 0, 0), "SpriteDialogWindow", "caution_plate", mObjDialog, Color.white);
		
		// Each button calls the named handler on this manager's game object, which reaches the No
		// or Yes method below.
		GameObject objButtonNo = UtilNgui.CreateButton(mAtlas, 12, new Vector3(-128, -80, 0), "ButtonDialogNo", "OnNguiButtonStoreDialogNo", "notbuy_button_off", mObjDialog, gameObject);
		GameObject objButtonYes = UtilNgui.CreateButton(mAtlas, 12, new Vector3(128, -80, 0), "ButtonDialogYes", "OnNguiButtonStoreDialogYes", "buy_button_off", mObjDialog, gameObject);
		
		// Stays hidden until ShowDialog(true) moves it to the camera and activates it.
		mObjDialog.SetActive(false);
	}
	
	/// <summary>
	/// Each StoreData gets its own child object with a matching component, laid out left to right
	/// 640 units apart from x 0.
	/// </summary>
	public void CreateItemListMachine() {
		Vector3 pos = new Vector3(0, 0, 0);
		foreach(StoreData item in mLoader.mListMachine) {
			GameObject obj = UtilNgui.CreateObject(pos, item.mItemName, mObjListMachine);
			StoreItemMachine comp = obj.AddComponent<StoreItemMachine>();
			comp.mStoreData = item;
			comp.Setup();
			pos.x += 640;
			Debug.Log("Create Machine " + obj.transform.position);
		}
	}
	
	public void CreateItemListWeapon() {
		// Swords continue from the x where the weapons ended, so both share one scrolling row.
		Vector3 pos = new Vector3(0, 0, 1);
		foreach(StoreData item in mLoader.mListWeapon) {
			GameObject obj = UtilNgui.CreateObject(pos, item.mItemName, mObjListWeapon);
			StoreItemWeapon comp = obj.AddComponent<StoreItemWeapon>();
			comp.mStoreData = item;
			comp.Setup();
			pos.x += 640;
		}
		foreach(StoreData item in mLoader.mListSword) {
			GameObject obj = UtilNgui.CreateObject(pos, item.mItemName, mObjListWeapon);
			StoreItemSword comp = obj.AddComponent<StoreItemSword>();
			comp.mStoreData = item;
			comp.Setup();
			pos.x += 640;
		}
	}
	
	public void CreateItemListItem() {
		// Power-ups come first and consumables follow on the same row, 528 units apart, the same
		// spacing as the coin list.
		Vector3 pos = new Vector3(0, 0, 1);
		foreach(StoreData item in mLoader.mListPowerup) {
			GameObject obj = UtilNgui.CreateObject(pos, item.mItemName, mObjListItem);
			StoreItemPowerup comp = obj.AddComponent<StoreItemPowerup>();
			comp.mStoreData = item;
			comp.Setup();
			pos.x += 528;
		}
		foreach(StoreData item in mLoader.mListConsume) {
			GameObject obj = UtilNgui.CreateObject(pos, item.mItemName, mObjListItem);
			StoreItemItem comp = obj.AddComponent<StoreItemItem>();
			comp.mStoreData = item;
			comp.Setup();
			pos.x += 528;
		}
	}
	
	public void CreateItemListCoin() {
		Vector3 pos = new Vector3(0, 0, 1);
		foreach(StoreData item in mLoader.mListCoin) {
			GameObject obj = UtilNgui.CreateObject(pos, item.mItemName, mObjListCoin);
			StoreItemCoin comp = obj.AddComponent<StoreItemCoin>();
			comp.mStoreData = item;
			comp.Setup();
			pos.x += 528;
		}
	}

	public static void SetScaleRoot() {
		// Max(2, 640) is always 640, so the scale is 2 / 640 = 0.003125 on x and y, while z stays
		// 1.
		float def = Mathf.Max(2, 640);
		float scale = 2 / def;
		mScaleRoot.x = scale;
		mScaleRoot.y = scale;
		mScaleRoot.z = 1.0f;
		Debug.Log("root scale : " + scale);
	}

	/// <summary>
	/// Called by the category buttons and by the dialog's Yes button.
	/// </summary>
	public static void ChangeCategory(CATEGORY category) {
		// 位置
		mObjCameraScroll.transform.position = new Vector3(-3, 
														  mObjCameraScroll.transform.position.y, 
														  mObjCameraScroll.transform.position.z );
		// After the camera is snapped back to x -3 with its y and z kept, it gets a leftward
		// momentum of -100.
		mUIDraggableCamera.currentMomentum = new Vector2(-100, 0);
		
		// ボタンリストの非表示
		mObjListMachine.SetActive( false );
		mObjListWeapon.SetActive( false );
		mObjListItem.SetActive( false );
		mObjListCoin.SetActive( false );
		
		// カテゴリボタンの位置初期化
		mObjButtonCategoryMachine.transform.localPosition = Vector3.zero;
		mObjButtonCategoryWeapon.transform.localPosition = Vector3.zero;
		mObjButtonCategoryItem.transform.localPosition = Vector3.zero;
		mObjButtonCategoryCoin.transform.localPosition = Vector3.zero;
		
		// By now every list is hidden and every category button is back at its origin. For the
		// four categories, exactly one list ends up shown; any other value leaves all lists
		// hidden.
		switch(category) {
		case CATEGORY.MACHINE:
			// The selected button is raised by 8 on x and y, and the title sprite shows its
			// category.
			mObjButtonCategoryMachine.transform.localPosition = new Vector3(8, 8, 0);
			mSpriteTitleCategory.spriteName = "category_machine";
			mObjListMachine.SetActive(true);
			break;
		case CATEGORY.WEAPON:
			mObjButtonCategoryWeapon.transform.localPosition = new Vector3(8, 8, 0);
			mSpriteTitleCategory.spriteName = "category_weapon";
			mObjListWeapon.SetActive(true);
			break;
		case CATEGORY.ITEM:
			mObjButtonCategoryItem.transform.localPosition = new Vector3(8, 8, 0);
			mSpriteTitleCategory.spriteName = "category_item";
			mObjListItem.SetActive(true);
			break;
		case CATEGORY.COIN:
			mObjButtonCategoryCoin.transform.localPosition = new Vector3(8, 8, 0);
			mSpriteTitleCategory.spriteName = "category_coin";
			mObjListCoin.SetActive(true);
			break;
		}
	}
	
	/// <summary>
	/// ARM_L maps to weapons and ARM_R to swords; any other type leaves items null and nothing is
	/// updated.
	/// </summary>
	public static void UpdateStoreItemStatus(GameData.ITEM_TYPE type ) {
		// Arrays of the concrete component types are assigned to StoreItem[] through array
		// covariance. Only active items under mObjPanel are found.
		StoreItem[] items = null;
		switch(type) {
		case GameData.ITEM_TYPE.MACHINE:
			items = mObjPanel.GetComponentsInChildren<StoreItemMachine>();
			break;
		case GameData.ITEM_TYPE.ARM_L:
			items = mObjPanel.GetComponentsInChildren<StoreItemWeapon>();
			break;
		case GameData.ITEM_TYPE.ARM_R:
			items = mObjPanel.GetComponentsInChildren<StoreItemSword>();
			break;
		case GameData.ITEM_TYPE.POWERUP:
			items = mObjPanel.GetComponentsInChildren<StoreItemPowerup>();
			break;
		case GameData.ITEM_TYPE.CONSUME:
			items = mObjPanel.GetComponentsInChildren<StoreItemItem>();
			break;
		case GameData.ITEM_TYPE.COIN:
			items = mObjPanel.GetComponentsInChildren<StoreItemCoin>();
			break;
		}
			
		if(items != null) {
			foreach(StoreItem comp in items) {
				comp.UpdateStatus();
			}
		}
	}
	
	public static void ResetParam() {
		mIsSave = false;	
		mIsShowDialog = false;
	}
	
	public static void SetSave(bool isSave) {
		mIsSave = isSave;	
	}
	
	public static bool IsSave() {
		return mIsSave;	
	}
	
	public static bool IsShowDialog() {
		return mIsShowDialog;
	}
	
	/// <summary>
	/// Turning the scroll camera object off hides the whole scrolling view.
	/// </summary>
	public static void SetActivity(bool isActive) {
		mObjCameraScroll.SetActive(isActive);
	}
	
	// Ngui Button enable
	public static void SetButtonEnabled(bool isEnable) {
		// Layer 8 makes buttons clickable and layer 18 takes them out of input while the dialog is
		// up; this touches every active UIButton, so the dialog, still hidden here, keeps layer 8.
		UIButton[] buttonArray = FindObjectsOfType(typeof(UIButton)) as UIButton[];
		foreach(UIButton item in buttonArray) {
			if(isEnable) {
				item.transform.gameObject.layer = 8;
			}
			else {
				item.transform.gameObject.layer = 18;
			}
			Debug.Log(item.name);
		}
	}
	
	/// <summary>
	/// Callers must pair true with a later false; IsShowDialog reports the current state.
	/// </summary>
	public static void ShowDialog(bool isView) {
		mIsShowDialog = isView;
		if(mIsShowDialog) {
			// A zero drag scale keeps the camera from scrolling while the dialog is open.
			mUIDraggableCamera.scale = Vector2.zero;
			SetButtonEnabled(false);
			// The dialog takes the camera's current x and y so it appears over the current view,
			// and it keeps its own z of -10 in front of the lists.
			Vector3 pos = new Vector3();
			pos.x = mObjCameraScroll.transform.position.x;
			pos.y = mObjCameraScroll.transform.position.y;
			pos.z = mObjDialog.transform.position.z;
			mObjDialog.transform.position = pos;
			mObjDialog.SetActive(true);
		}
		else {
			// Restores scrolling on x only; the Vector3 converts to a Vector2 of (1, 0).
			mUIDraggableCamera.scale = new Vector3(1.0f, 0, 0);
			SetButtonEnabled(true);
			mObjDialog.SetActive(false);
		}
	}

	private void OnNguiButtonStoreDialogYes( GameObject obj ) {
		ShowDialog(false);
		// Yes closes the dialog and switches straight to the coin list.
		StoreManager.ChangeCategory(StoreManager.CATEGORY.COIN);
		SoundManager.Play(SoundManager.SE.YES);
	}
	
	private void OnNguiButtonStoreDialogNo( GameObject obj ) {
		ShowDialog(false);
		SoundManager.Play(SoundManager.SE.NO);
	}

	private void OnNguiButtonCategoryMachine() {
		SoundManager.Play(SoundManager.SE.YES);
		StoreManager.ChangeCategory(CATEGORY.MACHINE);
	}
	
	private void OnNguiButtonCategoryWeapon() {
		SoundManager.Play(SoundManager.SE.YES);
		StoreManager.ChangeCategory(CATEGORY.WEAPON);
	}
	
	private void OnNguiButtonCategoryItem() {
		SoundManager.Play(SoundManager.SE.YES);
		StoreManager.ChangeCategory(CATEGORY.ITEM);
	}

	private void OnNguiButtonCategoryCoin() {
		SoundManager.Play(SoundManager.SE.YES);
		StoreManager.ChangeCategory(CATEGORY.COIN);
	}
	
	private void OnNguiButtonTapjoyReward() {
		SoundManager.Play(SoundManager.SE.YES);
	}
	
	/// <summary>
	/// A paid coin pack adds its coins, in the order of the product ids, and saves.
	/// </summary>
	static void OnPurchaseSucceeded( string productId ) {
		string[] products = { GameDefine.ANDROID_PURCHASE_COINS01, GameDefine.ANDROID_PURCHASE_COINS02, GameDefine.ANDROID_PURCHASE_COINS03, GameDefine.ANDROID_PURCHASE_COINS04 };
		// Product index matches the index into mItemCoinsCostList. IndexOf returns -1 for an
		// unknown id, which is ignored. For example, the second id gives index 1 and adds 65000
		// coins.
		int index = System.Array.IndexOf( products, productId );
		if( 0 <= index ) {
			GameData.AddCoin( mItemCoinsCostList[index] );
			GameData.Save();
		}
	}

	public static void Load() {
	}

	public static void RegisterPlayer( GameObject obj ) {
	}
}
