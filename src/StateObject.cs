using UnityEngine;

/// <summary>
/// Base for frame-driven state machines. Unity's Awake, Start, Update, LateUpdate and FixedUpdate
/// are routed to overridable hooks, and each loop is split into a pause or running variant by
/// whether Time.timeScale is at most zero. FixedUpdate also ticks a countdown timer and applies a
/// queued state change before the fixed hooks run, so subclasses see the new state in the same
/// step.
/// </summary>
public abstract class StateObject : MonoBehaviour 
{
	
	public const int TIMER_EVENT_OFF = -1;
	public const int TIMER_EVENT_DISABLE = 0;
	public const int TIMER_EVENT_ON = 1;
	
	private int mState = 0;
	protected int mNextState = 0;
	public float mTimerEventCounter = 0.0f;
	public int mTimerEventNo = 0;
	
	public void SetTimerEvent(float count, int eventNo = TIMER_EVENT_ON)
	{
		mTimerEventCounter = count;
		mTimerEventNo = eventNo;
	}
	
	public float GetTimerEventCounter()
	{
		return mTimerEventCounter;
	}
	
	void UpdateEventTimer(float deltaTime = 0)
	{
		// Zero means use Time.deltaTime, which inside FixedUpdate is the fixed step; the counter
		// stops at zero.
		if(deltaTime == 0) deltaTime = Time.deltaTime;
		
		mTimerEventCounter -= deltaTime;
		if(mTimerEventCounter <= 0){
			mTimerEventCounter = 0;
		}
	}
	
	protected int GetTimerEvent()	
	{
		// After Awake the counter is 0 and the event is TIMER_EVENT_ON, so this returns ON until
		// SetTimerEvent sets a positive count.
		if(mTimerEventCounter <= 0){
			return mTimerEventNo;
		}
		return TIMER_EVENT_OFF;
	}
	
	public void SetState(int state){
		mState = state;
	}
	
	public int GetState(){
		return mState;
	}
	
	public void SetNextState(int nextState){
		mNextState = nextState;
	}
	
	public int GetNextState(){
		return mNextState;
	}
	
	public virtual void Wake() 		    {}
	public abstract void Init();
	public virtual void LoopMain (bool isPause) 		    {}
	public virtual void LoopMainRunning()	  			{}
	public virtual void LoopMainPause()					{}
	public virtual void LoopLate (bool isPause) 		    {}
	public virtual void LoopLateRunning()	  			{}
	public virtual void LoopLatePause()					{}
	public virtual void LoopFixed (bool isPause) 		    {}
	public virtual void LoopFixedRunning()	  			{}
	public virtual void LoopFixedPause()				{}
	public virtual void InitState()                     {}
	public virtual void ExitState()                     {}

	private void Awake()	//Awake	最初の１度だけ呼ばれる
	{
		mTimerEventCounter = 0;
		mTimerEventNo = TIMER_EVENT_ON;
		Wake();
	}
	
	private void Start()
	{
		Init();
	}
	
	private void Update()
	{
		bool isPause = Time.timeScale <= 0 ? true : false;
		LoopMain(isPause);
		
		if(isPause){
			LoopMainPause();
		}else{
			LoopMainRunning();
		}
	}

	private void LateUpdate()
	{
		bool isPause = Time.timeScale <= 0 ? true : false;
		LoopLate(isPause);
		
		if(isPause){
			LoopLatePause();
		}else{
			LoopLateRunning();
		}
	}
	
	private void FixedUpdate()
	{
		UpdateEventTimer(0);
		
		// A negative next state means nothing is queued. Resetting it to -1 after the switch fires
		// ExitState and InitState once per change, while SetState switches without calling either.
		if( GetNextState() >= 0 && GetNextState() != GetState() )
		{
			ExitState();
			mState = GetNextState();
			SetNextState(-1);
			InitState();
		}
		
		bool isPause = Time.timeScale <= 0 ? true : false;
		LoopFixed(isPause);
		
		if(isPause){
			LoopFixedPause();
		}else{
			LoopFixedRunning();
		}
	}
}
