/*
 * Drives a step-by-step tutorial overlay from a fixed static table. Setup fills the label, places
 * a focus frame from the table entry for a step and starts a delay. FixedUpdate counts that delay
 * down and then raises the action flag. The OK button sets the return flag, and Close hides the
 * panel and, when the entry chains to a next step, sets that step up after 0.1. Open only shows
 * the panel, so callers show it separately.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialManager : MonoBehaviour {
    public class TutorialData {
        public readonly STEP mNextStep;
        public readonly bool mIsLeft;
        public readonly Vector3 mFocusPos;
        public readonly Vector3 mFocusSize;
        public readonly string mIconName;
        public readonly string mText;

        public TutorialData(Vector3 focusPos, STEP next, bool isLeft, Vector3 focusSize, string text) {
            mNextStep = next;
            mFocusPos = focusPos;
            mFocusSize = focusSize;
            mIsLeft = isLeft;
            mText = text;
        }
    }

    public enum STEP {
        NONE=-1,
        MOVE,
        GUIDE,
        ATTACK,
        SHOT,
        AMMO,
        GUARD,
        LIFE,
        END
    };

    ///////////////////////////////////
    static STEP mStep;
    static STEP mNextStep;
    static float mTimer = 0.0f;
    static bool mIsAction = false;
    static bool mIsReturn = false;

    public static List<TutorialData> mListData;
    public static GameObject mObjPanel;
    public static UILabel mUILabelText;
    public static GameObject mObjButtonOK;

    public static GameObject mObjFrameBase;
    public static GameObject mObjFrameC;
    public static GameObject mObjFrameL;
    public static GameObject mObjFrameR;
    public static GameObject mObjFrameU;
    public static GameObject mObjFrameD;

    /// <summary>
    /// Entries are indexed by (int)STEP, so the seven entries match MOVE through LIFE in order.
    /// MOVE chains to GUIDE, and ATTACK chains through SHOT, AMMO and GUARD to LIFE; GUIDE and LIFE
    /// end their chains with NONE.
    /// </summary>
    static TutorialManager() {
        mListData = new List<TutorialData>();
        mListData.Add(new TutorialData(new Vector3(-320,-180, 0), STEP.GUIDE, false, new Vector3(300, 300, 0), "Use the control pad on the left\nto control your unit's movement."));
        mListData.Add(new TutorialData(new Vector3(362, 0, 0), STEP.NONE, true, new Vector3(240, 96, 0), "Progress in the direction of the arrows."));
        mListData.Add(new TutorialData(new Vector3(240,-224, 0), STEP.SHOT, true, new Vector3(144, 144, 0), "Use the R button to execute a melee attack."));
        mListData.Add(new TutorialData(new Vector3(400,-224, 0), STEP.AMMO, true, new Vector3(144, 144, 0), "Use the L button to fire your weapon."));
        mListData.Add(new TutorialData(new Vector3(-210, 224, 0), STEP.GUARD, true, new Vector3(240, 28, 0), "Be sure to keep track of your remaining ammo."));
        mListData.Add(new TutorialData(new Vector3( 80,-240, 0), STEP.LIFE, true, new Vector3(144, 144, 0), "Use the G button to guard against enemy attacks."));
        mListData.Add(new TutorialData(new Vector3(-210, 252, 0), STEP.NONE, true, new Vector3(240, 28, 0), "The game is over when your armor gauge reaches 0."));
    }

    void Awake() {
        mTimer = 0.0f;
        mStep = STEP.NONE;
        mObjPanel = GameObject.Find("PanelTutorial");
        mObjButtonOK = GameObject.Find("TutorialButtonOK");
        mObjFrameBase = GameObject.Find("TutorialFrameBase");
        mObjFrameC = GameObject.Find("TutorialSpriteFrameC");
        mObjFrameL = GameObject.Find("TutorialSpriteFrameL");
        mObjFrameR = GameObject.Find("TutorialSpriteFrameR");
        mObjFrameU = GameObject.Find("TutorialSpriteFrameU");
        mObjFrameD = GameObject.Find("TutorialSpriteFrameD");
        mUILabelText = GameObject.Find("TutorialLabelText").GetComponent<UILabel>();
        mUILabelText.text = string.Empty;
    }

    void Start() {
        mObjPanel.SetActive(false);
    }

    void FixedUpdate() {
        // Inside FixedUpdate, Time.deltaTime equals the fixed timestep, so the wait counts down in
        // seconds and is clamped at 0.
        if(0.0f < mTimer) {
            mTimer -= Time.deltaTime;
            if(mTimer < 0.0f) {
                mTimer = 0.0f;
            }
        }
        else {
            // Once the wait is over and a step is active, IsAction returns true until Close clears
            // it.
            if(mStep != STEP.NONE) {
                mIsAction = true;
            }
        }
    }
    
    public static void Close() {
        mObjPanel.SetActive(false);
        mIsAction = false;

        // 最初に戻る
        mStep = STEP.NONE;

        // mNextStep still holds the chain target of the entry just closed, so the chain continues
        // from it.
        if(mNextStep != STEP.NONE) {
            Setup(mNextStep, 0.1f);
        }
    }

    public static void Open() {
        mObjPanel.SetActive(true);
    }
    
    public static void Setup(STEP step, float wait) {
        // NONE is ignored and leaves all current state unchanged.
        if(step != STEP.NONE) {
            mStep = step;
            // step must be MOVE through LIFE, because END, at 7, lies past the seven entries.
            TutorialData data = mListData[(int)mStep];
            mTimer = wait;
            mUILabelText.text = data.mText;
            mNextStep = data.mNextStep;
            mObjFrameBase.transform.localPosition = data.mFocusPos;
            // Side frames sit half the focus size from the centre. For MOVE's 300 by 300 focus, L
            // and R go to x -150 and 150, and U and D go to y 150 and -150.
            mObjFrameL.transform.localPosition = new Vector3(-data.mFocusSize.x/2, 0.0f, 0.0f);
            mObjFrameR.transform.localPosition = new Vector3( data.mFocusSize.x/2, 0.0f, 0.0f);
            mObjFrameU.transform.localPosition = new Vector3(0.0f,  data.mFocusSize.y/2, 0.0f);
            mObjFrameD.transform.localPosition = new Vector3(0.0f, -data.mFocusSize.y/2, 0.0f);
            mObjFrameC.transform.localScale    = new Vector3(data.mFocusSize.x,  data.mFocusSize.y, 0.0f);
            // The left and right frames are widened to 960 at the focus height, while the centre
            // frame takes the exact focus size.
            mObjFrameL.transform.localScale    = new Vector3(960.0f,  data.mFocusSize.y, 0.0f);
            mObjFrameR.transform.localScale    = new Vector3(960.0f,  data.mFocusSize.y, 0.0f);
            // Clears any earlier OK press, so IsReturn reports only a press made for this step.
            mIsReturn = false;
        }
    }
    
    public static bool IsAction() {
        return mIsAction;
    }
    
    public static bool IsReturn() {
        return mIsReturn;
    }

    private void OnNguiButtonTutorialOK() {
        SoundManager.Play(SoundManager.SE.YES);
        mIsReturn = true;
    }
}
