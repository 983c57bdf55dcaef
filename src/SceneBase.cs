using UnityEngine;

/// <summary>
/// Base of the scene scripts: a state machine run in Update with the unscaled frame time, so state
/// changes, timers and Run go on while Time.timeScale is 0 (pause, tutorial).
/// </summary>
public abstract class SceneBase : MonoBehaviour {

	public const int TIMER_EVENT_OFF = -1;

	private int mState = -1;
	private int mNextState = -1;
	private float mTimerEventCounter = 0.0f;
	private int mTimerEventNo = TIMER_EVENT_OFF;

	public abstract void Init();
	public virtual void InitState() {}
	public virtual void ExitState() {}
	public virtual void Run() {}
	public virtual void OnEscape() {}

	void Awake() {
		// 最初に読み込まれたシーンでセーブデータを読む
		if( !GameData.IsBoot() ) {
			GameData.Init();
		}
	}

	void Start() {
		Init();
	}

	void Update() {
		mTimerEventCounter -= Time.unscaledDeltaTime;
		if( mTimerEventCounter < 0.0f ) {
			mTimerEventCounter = 0.0f;
		}

		if( Input.GetKeyDown( KeyCode.Escape ) ) {
			OnEscape();
		}

		if( 0 <= mNextState && mNextState != mState ) {
			SetState( mNextState );
		}

		Run();
	}

	/// <summary>ExitState runs with the old state, InitState with the new.</summary>
	public void SetState( int state ) {
		ExitState();
		mState = state;
		mNextState = -1;
		InitState();
	}

	public int GetState() {
		return mState;
	}

	public void SetNextState( int state ) {
		mNextState = state;
	}

	public void SetTimerEvent( float count, int eventNo ) {
		mTimerEventCounter = count;
		mTimerEventNo = eventNo;
	}

	public float GetTimerEventCounter() {
		return mTimerEventCounter;
	}

	/// <summary>The event number once the counter is spent, else TIMER_EVENT_OFF.</summary>
	public int GetTimerEvent() {
		if( mTimerEventCounter <= 0.0f ) {
			return mTimerEventNo;
		}
		return TIMER_EVENT_OFF;
	}

	public void LoadScene( string name ) {
		Application.LoadLevel( name );
	}
}
