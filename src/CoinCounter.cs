using UnityEngine;

public class CoinCounter
{
	public int mCount;				        // 表示用のコインの所持数
	public int mPower;
	public int mTarget;

	public CoinCounter()
	{
		mCount = 0;
		mTarget = 0;
		mPower = 0;
	}

	// デバッグ用：所持コインリセット
	public void Init( int count )
	{
		mCount = count;
		mTarget = mCount;
		mPower = 0;
	}

	// コイン回収
	public void Add( int param )
	{
		mCount += param;
		SetTarget(mTarget + param);
	}
	
	public void SetTarget(int target, int timer = 30)
	{
		mTarget = target;

		// Each new target picks its step from the count shown, so the roll lands within timer frames.
		if(mTarget != mCount)
		{
			// Integer division: a gap smaller than timer gives a step of 0, e.g. 20/30 = 0, and
			// Run then jumps straight to the target.
			mPower = (mTarget - mCount) / timer;
		}
	}
	
	public bool Run()
	{
		bool ret = false;
		if(mPower != 0)
		{
			mCount += mPower;
			// Snaps to the target once within one step, so overshoot never shows.
			if(Mathf.Abs(mTarget - mCount) <= Mathf.Abs(mPower) )
			{
				mCount = mTarget;
				mPower = 0;
			}
			ret = true;
		}
		else
		{
			mCount = mTarget;
			mPower = 0;
		}
		
		return ret;
	}
}
