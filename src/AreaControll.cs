using UnityEngine;

/// <summary>
/// One battle area with a gate on each side. NEXT waits for the player to walk in; CURRENT runs the
/// wave with both gates standing, then opens the gate ahead and shows the guide arrow.
/// </summary>
public class AreaControll : StateObject {

	public class STATE {
		public const int NONE = 0;
		public const int CURRENT = 1;
		public const int NEXT = 2;
	}

	// ゲートの内側に入ったら進入
	public const float ENTER_DISTANCE = 4.0f;

	public Vector3 mPosition;
	public float mSizeArea;
	public GameObject mObjectArea;
	public GameObject mObjectGateA;
	public GameObject mObjectGateB;

	private bool mIsClear;

	public override void Init() {
	}

	public override void InitState() {
		switch( GetState() ) {
		case STATE.CURRENT:
			mIsClear = false;
			mObjectGateA.SetActive( true );
			mObjectGateB.SetActive( true );
			break;
		case STATE.NEXT:
			mObjectGateA.SetActive( false );
			mObjectGateB.SetActive( false );
			break;
		}
	}

	public override void LoopFixedRunning() {
		mObjectArea.transform.position = mPosition;

		switch( GetState() ) {
		case STATE.CURRENT:
			if( !mIsClear ) {
				FieldManager.UpdateEnemyOrder( mPosition );
				if( FieldManager.IsEnemyOrderStop() ) {
					// 前方のゲートを開く
					mIsClear = true;
					mObjectGateB.SetActive( false );
					HudManager.mGuideArrow.SetNextState( ControllGuideArrow.STATE.ACTIVE );
				}
			}
			break;
		case STATE.NEXT:
			float distance = FieldManager.mObjectPlayer.transform.position.x - mPosition.x;
			if( Mathf.Abs( distance ) < ENTER_DISTANCE ) {
				HudManager.mGuideArrow.SetNextState( ControllGuideArrow.STATE.HIDE );
				FieldManager.UpdateArea( mPosition );
				SetNextState( STATE.CURRENT );
			}
			break;
		}
	}
}
