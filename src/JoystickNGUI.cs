/*
 * Turns a touch on an NGUI widget into a virtual stick reading. The touch's offset from the
 * stick's resting screen point is normalised into StickPos and turned into a clockwise heading in
 * StickDegrees. That resting point is captured once in Start. A press engages the stick only
 * inside the valid ring, and engaged drags keep updating both values. A release, a drag while
 * disengaged, or no touches on mobile resets both to zero.
 */
using UnityEngine;

[RequireComponent (typeof(SphereCollider))]
public class JoystickNGUI : MonoBehaviour {
	
	/// <summary>
	/// ジョイスティックが動く距離。
	/// </summary>
	public float MovableDistance;
	
	/// <summary>
	/// ジョイスティックが反応しない範囲（ジョイスティックの中心）。
	/// </summary>
	public float IgnoreLengthInside;
	
	/// <summary>
	/// ジョイスティックが反応しない範囲（ジョイスティックの周り）。
	/// </summary>
	public float IgnoreLengthOutside;
	
	public Camera cam;
	
	private Vector3 mDefaultWorldPos;
	private Vector3 mDefaultScreenPos;
	private SphereCollider mCollider;
	
	private bool mEnabled;
	
	private Vector2 mStickPos;
	
	public Vector2 StickPos {
		get { return this.mStickPos; }
	}
	
	private float mStickDegrees;
	
	public float StickDegrees {
		get { return this.mStickDegrees; }
	}
	
	void Start () {
		this.mDefaultWorldPos = this.transform.position;
		this.mDefaultScreenPos = this.cam.WorldToScreenPoint(this.transform.position);
		this.mCollider = this.GetComponent<SphereCollider>();
		if (this.mCollider == null) {
			this.mCollider = this.gameObject.AddComponent<SphereCollider>();
		}
		// Dividing by the x scale cancels it, so the collider's scaled radius equals
		// MovableDistance; a scale of 2 with MovableDistance 100 gives radius 50.
		var r = this.MovableDistance / this.transform.localScale.x;
		this.mCollider.radius = r;
		
		this.mEnabled = false;
		
		this.mStickPos = Vector2.zero;
		
		if (this.IgnoreLengthInside > this.MovableDistance) {
			this.IgnoreLengthInside = this.MovableDistance;
		}
		if (this.IgnoreLengthOutside > this.MovableDistance) {
			this.IgnoreLengthOutside = this.MovableDistance;
		}
	}
	
	void Update() {
		// On mobile, any frame with no touches returns the stick to rest and disengages it.
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			if (Input.touchCount <= 0) {
				this.ResetJoystickPos ();
				this.mEnabled = false;
			}
		}
	}
	
	private void OnPress (bool isPressed) {
		if(isPressed && IsValidArea()){
			this.CalcStickPos ();
			this.CalcStickDegrees ();
			this.mEnabled = true;
		}else{
			this.ResetJoystickPos ();
			this.mEnabled = false;
		}
	}
	
	private void OnDrag (Vector2 delta) {
		if (this.mEnabled) {
			this.CalcStickPos ();
			this.CalcStickDegrees ();
		}else{
			this.ResetJoystickPos ();
			this.mEnabled = false;
		}
	}
	
	/// <summary>
	/// スティックを<c>DefaultPosition</c>に戻す。
	/// </summary>
	private void ResetJoystickPos () {
		this.transform.position = this.mDefaultWorldPos;
		this.mStickPos = Vector2.zero;
		this.mStickDegrees = 0;
	}
	
	private float CalcDistance () {
		return Mathf.Sqrt(Mathf.Pow(this.mDefaultScreenPos.x - UICamera.currentTouch.pos.x, 2) + Mathf.Pow(this.mDefaultScreenPos.y - UICamera.currentTouch.pos.y, 2));
	}
	
	private void CalcStickPos () {
		// The offset in pixels is divided by MovableDistance, so a touch 50 px right of rest with
		// MovableDistance 100 gives x = 0.5.
		this.mStickPos.x = (UICamera.currentTouch.pos.x - this.mDefaultScreenPos.x) / this.MovableDistance;
		this.mStickPos.y = (UICamera.currentTouch.pos.y - this.mDefaultScreenPos.y) / this.MovableDistance;
	}
	
	/// <summary>
	/// 真上0度で、時計回りの角度。
	/// </summary>
	private void CalcStickDegrees () {
		var dist = this.CalcDistance();
		// At the centre there is no direction; the stick reads 0 as it does when reset.
		if (dist == 0) {
			this.mStickDegrees = 0;
			return;
		}
		var x = UICamera.currentTouch.pos.x - this.mDefaultScreenPos.x;
		var y = UICamera.currentTouch.pos.y - this.mDefaultScreenPos.y;
		// Asin gives -90..90 from the vertical share of the distance. Right of centre, 90 - deg
		// maps up to 0, right to 90 and down to 180. Left of centre, deg - 90 maps left to -90 and
		// down to -180, so the full range is -180..180.
		var deg = Mathf.Asin(y / dist) * Mathf.Rad2Deg;
		if (x >= 0) {
			this.mStickDegrees = 90 - deg;
		}else{
			this.mStickDegrees = deg - 90; 
		}
	}
	
	private bool IsValidArea () {
		var d = this.CalcDistance();
		// A press is accepted only between the two dead zones: MovableDistance 100,
		// IgnoreLengthInside 10 and IgnoreLengthOutside 20 allow 10 to 80 px from rest.
		if (d < this.IgnoreLengthInside || d > this.MovableDistance - this.IgnoreLengthOutside) {
			return false;
		}
		return true;
	}
}
