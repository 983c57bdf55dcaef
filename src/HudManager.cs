/*
 * Finds its HUD objects by name in Awake and keeps them in static fields, so other code can update
 * labels through static methods. Update redraws the gauge timer, armor, ammo and score every
 * frame. The kill count and the two boost labels change only when their methods are called.
 */
using UnityEngine;

/// <summary>
/// The play HUD under PanelHud: armor, ammo, score, kills, the boost labels, the enemy life gauge
/// and the guide arrow.
/// </summary>
public class HudManager : MonoBehaviour {

	/// <summary>
	/// The enemy life gauge, shown for a while after each Setup.
	/// </summary>
	public class LifeEnemy {
		/// <summary>
		/// The gauge object; its icon sprite is on this object and its text label is on a child.
		/// </summary>
		private GameObject mObject;
		private UILabel mUILabel;
		private UISprite mUISpriteIcon;
		private float mTimer;

		/// <summary>
		/// Starts hidden; only SetTimer shows it.
		/// </summary>
		public LifeEnemy( GameObject obj ) {
			mObject = obj;
			mUILabel = obj.GetComponentInChildren<UILabel>();
			mUISpriteIcon = obj.GetComponent<UISprite>();
			mObject.SetActive( false );
		}

		/// <summary>
		/// A time of zero or less shows the gauge with no countdown, so Run never hides it.
		/// </summary>
		public void SetTimer( float time ) {
			mTimer = time;
			mObject.SetActive( true );
		}

		/// <summary>
		/// Changes only the text and icon, without showing the gauge. Life is truncated: 12.7 of 30
		/// reads "12/30".
		/// </summary>
		public void Setup( string name, string icon, float life, float lifeMax ) {
			mUISpriteIcon.spriteName = icon;
			mUILabel.text = name + " " + (int)life + "/" + (int)lifeMax;
		}

		/// <summary>
		/// Counts down by frame time and hides the gauge on the frame the timer reaches zero.
		/// </summary>
		public void Run() {
			if( 0.0f < mTimer ) {
				mTimer -= Time.deltaTime;
				if( mTimer <= 0.0f ) {
					mObject.SetActive( false );
				}
			}
		}
	}

	public static LifeEnemy mLifeEnemy;
	public static ControllGuideArrow mGuideArrow;

	private static UILabel mUILabelArmor;
	private static UILabel mUILabelAmmo;
	private static UILabel mUILabelScore;
	private static UILabel mUILabelKillCount;
	private static GameObject mObjLabelScoreRateUp;
	private static GameObject mObjLabelItemDropRateUp;

	void Awake() {
		mLifeEnemy = new LifeEnemy( GameObject.Find( "HudLifeEnemy" ) );
		mGuideArrow = GameObject.Find( "HudGuideArrow" ).GetComponent<ControllGuideArrow>();
		mUILabelArmor = GameObject.Find( "HudLabelArmor" ).GetComponent<UILabel>();
		mUILabelAmmo = GameObject.Find( "HudLabelAmmo" ).GetComponent<UILabel>();
		mUILabelScore = GameObject.Find( "HudLabelScore" ).GetComponent<UILabel>();
		mUILabelKillCount = GameObject.Find( "HudLabelKillCount" ).GetComponent<UILabel>();
		mObjLabelScoreRateUp = GameObject.Find( "HudLabelScoreRateUp" );
		mObjLabelItemDropRateUp = GameObject.Find( "HudLabelItemDropRateUp" );
	}

	void Update() {
		// Runs before the player check so the gauge still times out when there is no player.
		mLifeEnemy.Run();

		if( FieldManager.mObjectPlayer == null ) {
			return;
		}
		PlayerControll player = FieldManager.mObjectPlayer.GetComponent<PlayerControll>();
		mUILabelArmor.text = (int)player.mLife + "/" + (int)player.mLifeMax;
		// With no weapon, the ammo label keeps its last text.
		if( player.mWeapon != null ) {
			mUILabelAmmo.text = player.mWeapon.GetAmmoCount() + "/" + player.mWeapon.GetAmmoCapacity();
		}
		mUILabelScore.text = string.Empty + ScoreManager.GetScore();
	}

	/// <summary>
	/// Refreshed only when called, unlike the score, which Update rewrites every frame.
	/// </summary>
	public static void UpdateLabelKillCount() {
		mUILabelKillCount.text = string.Empty + ScoreManager.GetKill();
	}

	public static void SetLabelScoreRateUp( bool isActive ) {
		mObjLabelScoreRateUp.SetActive( isActive );
	}

	public static void SetLabelItemDropRateUp( bool isActive ) {
		mObjLabelItemDropRateUp.SetActive( isActive );
	}
}
