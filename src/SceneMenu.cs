/*
 * Menu scene. Init finds the title and shop panels and the coin label, starts the coin counter at
 * the saved coins, resets the store and enters the requested start state. Entering a state shows
 * only its panel and turns the store on only in the shop. Run moves the coin counter toward
 * GameData's coins each frame. The buttons reach the OnNguiButton methods by name.
 */
using UnityEngine;

/// <summary>
/// Menu scene: the title (start, survival, shop) and the shop with its coin balance.
/// </summary>
public class SceneMenu : SceneBase {

	public const int STATE_TITLE	= 0;
	public const int STATE_SHOP		= 1;

	// 次のロードで始めるステート
	private static int mStateStart = STATE_TITLE;

	private GameObject mObjPanelTitle;
	private GameObject mObjPanelShop;
	private UILabel mUILabelCoin;
	private CoinCounter mCoinCounter;

	/// <summary>
	/// Calling SetStateStart(STATE_SHOP) before loading this scene opens it on the shop.
	/// </summary>
	public static void SetStateStart( int state ) {
		mStateStart = state;
	}

	public override void Init() {
		mObjPanelTitle = GameObject.Find( "PanelTitle" );
		mObjPanelShop = GameObject.Find( "PanelShop" );
		mUILabelCoin = GameObject.Find( "ShopLabelCoin" ).GetComponent<UILabel>();

		mCoinCounter = new CoinCounter();
		mCoinCounter.Init( GameData.GetCoin() );

		StoreManager.ResetParam();

		// 一度だけ有効
		int state = mStateStart;
		mStateStart = STATE_TITLE;
		SetState( state );
	}

	public override void InitState() {
		mObjPanelTitle.SetActive( GetState() == STATE_TITLE );
		mObjPanelShop.SetActive( GetState() == STATE_SHOP );
		StoreManager.SetActivity( GetState() == STATE_SHOP );
	}

	public override void Run() {
		// コイン表示
		if( mCoinCounter.mTarget != GameData.GetCoin() ) {
			mCoinCounter.SetTarget( GameData.GetCoin() );
		}
		mCoinCounter.Run();
		// N0 groups digits with no decimals: 12345 shows as 12,345 in an English culture.
		mUILabelCoin.text = mCoinCounter.mCount.ToString( "N0" );
	}

	public override void OnEscape() {
		if( GetState() == STATE_SHOP && !StoreManager.IsShowDialog() ) {
			OnNguiButtonShopBack();
		}
	}

	private void OnNguiButtonStart() {
		SoundManager.Play( SoundManager.SE.YES );
		GameParam.SetSurvivalMode( false );
		LoadScene( "SceneGame" );
	}

	private void OnNguiButtonSurvival() {
		SoundManager.Play( SoundManager.SE.YES );
		GameParam.SetSurvivalMode( true );
		LoadScene( "SceneGame" );
	}

	private void OnNguiButtonShop() {
		SoundManager.Play( SoundManager.SE.YES );
		SetNextState( STATE_SHOP );
	}

	private void OnNguiButtonShopBack() {
		SoundManager.Play( SoundManager.SE.NO );
		// Saves only when the store marked a change.
		if( StoreManager.IsSave() ) {
			GameData.Save();
			StoreManager.SetSave( false );
		}
		SetNextState( STATE_TITLE );
	}
}
