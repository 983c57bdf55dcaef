using UnityEngine;

/// <summary>
/// The HUD arrow telling the player to go on: shown while ACTIVE, hidden while HIDE.
/// </summary>
public class ControllGuideArrow : StateObject {

	public class STATE {
		public const int HIDE = 0;
		public const int ACTIVE = 1;
	}

	private GameObject mObjArrow;

	public override void Wake() {
		mObjArrow = transform.GetChild( 0 ).gameObject;
		mObjArrow.SetActive( false );
	}

	public override void Init() {
	}

	public override void InitState() {
		mObjArrow.SetActive( GetState() == STATE.ACTIVE );
	}
}
