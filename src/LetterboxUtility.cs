/*
 * Sizes two side bars to fill the screen width left over once a 960 by 640 layout is scaled to the
 * screen height.
 */
using UnityEngine;

public class LetterboxUtility : MonoBehaviour {

	public GameObject mLeftLetterbox;
	public GameObject mRightLetterbox;
	
	private float mLetterboxWidth;
	
	void Init()
	{
		if( mLeftLetterbox == null )
			mLeftLetterbox = GameObject.Find("LeftLetterbox");
		if(  mRightLetterbox == null )
			mRightLetterbox = GameObject.Find("RightLetterbox");
	}
	
	void Start () {
		
		if( mLeftLetterbox == null 
	    || mRightLetterbox == null )
			Init();
	
		// A 1136 by 640 screen gives (1136 - 960) / 2 = 88 per side; bars narrower than 5 are
		// hidden instead.
		mLetterboxWidth = (Screen.width - (960 * (Screen.height / 640f)))/2;
		mLetterboxWidth = Mathf.Max(0, mLetterboxWidth);
		if(mLetterboxWidth < 5)
		{
			mLeftLetterbox.SetActive(false);
			mRightLetterbox.SetActive(false);
		}
		else{
			mLeftLetterbox.transform.localScale = new Vector3(mLetterboxWidth,640,1);
			mRightLetterbox.transform.localScale = new Vector3(mLetterboxWidth,640,1);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
