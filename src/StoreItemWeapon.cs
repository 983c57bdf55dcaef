/*
 * Shows a weapon store entry that can be bought and then upgraded up to level 5, where GameData's
 * item status for this index is the level and 0 means not owned. Setup builds the widgets,
 * including five star sprites. UpdateStatus reads the level, takes the next price from
 * mWeaponCostList, shows it, stores it in mPurchaseCoin and lights one star per level.
 * OnNguiButtonAction charges mPurchaseCoin, so UpdateStatus must run after Setup and before the
 * first click, or the price stays at its default of 0. A click buys the weapon at level 0,
 * upgrades it while it is equipped and below level 5, and equips it when it is owned but not
 * equipped.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class StoreItemWeapon : StoreItem
{
    /// <summary>
    /// Row is mStoreData.mIndex and column is the current level 0–4; each value is the price of the
    /// next step. For example, index 1 at level 2 costs 96000. With five rows, mIndex must be 0–4,
    /// and row 0 makes the first purchase of index 0 cost 0.
    /// </summary>
    public static List<int[]> mWeaponCostList = new List<int[]>() 
    {
        new int[] {        0,   12000,  40000,   90000,  300000},
        new int[] {   8000,   28800,  96000,  240000,  800000},
        new int[] {   4000,   12000,  40000,   90000,  300000},
        new int[] {   4000,    9600,  48000,  150000,  400000},
        new int[] {   6000,   12000,  36000,  120000,  350000}
    };

    GameObject objLabelCoin;
    /// <summary>
    /// The price of the next purchase or upgrade, written only by UpdateStatus while the level is
    /// below 5; at level 5 it keeps its last value.
    /// </summary>
    int        mPurchaseCoin;

    GameObject mObjSpriteScreenshot;
    GameObject mObjSpriteStatusFrame;
    GameObject mObjSpriteStatusIcon;
    GameObject mObjButtonAction;

    /// <summary>
    /// The five star sprites built by Setup; UpdateStatus shows star i only when i is less than the
    /// level.
    /// </summary>
    GameObject[] mObjListStar;

	public void Setup()
	{
        UIFont fontText = StoreManager.mFontText;
        UIFont fontCoin = StoreManager.mFontCoin;
        UIAtlas atlas   = StoreManager.mAtlas;

        int itemStatus = GameData.GetItemData(GameData.ITEM_TYPE.ARM_L, mStoreData.mIndex);

        GameObject rootObj = gameObject;

        // 0. Frame Back
        GameObject objFrame = UtilNgui.CreateSprite(atlas, UtilNgui.SPRITE_TYPE.SIMPLE, 0, new Vector3(00, 00, 0), "SpriteFrame", "seat_machine", rootObj, Color.white);
        objFrame.transform.localScale = new Vector3(640, 452, 1);

        // 2. Frame Weapon Param
        GameObject objFrameParam = UtilNgui.CreateObject(new Vector3(96, -48, 0), "objFrameParam", rootObj);
        UtilNgui.CreateSprite(atlas, UtilNgui.SPRITE_TYPE.SIMPLE, 2, new Vector3(00,  00,  0),   "SpriteFrameMobility", "gage_star_seat",  objFrameParam, Color.white);

        GameObject objSpriteLogo  = UtilNgui.CreateSprite(atlas, UtilNgui.SPRITE_TYPE.SIMPLE, 3, new Vector3(-116, 00, 0), "SpritePowerLogo", "logo_power",          objFrameParam, Color.white);
        objSpriteLogo.transform.localScale  = new Vector3(84, 28, 1);

        GameObject objFramePoint = UtilNgui.CreateObject(new Vector3(-26, 00, 0), "FrameLevelPoint", objFrameParam);
        GameObject[] objInstStar = new GameObject[5];

        for (int i=0; i<5 ; i++)
        {
            // Stars are spaced 42 apart from the point frame at x=-26, so star i sits at -26+42i
            // relative to the parameter frame; star 4 lands at 142.
            objInstStar[i] = UtilNgui.CreateSprite(atlas, UtilNgui.SPRITE_TYPE.SIMPLE, 3, new Vector3(00 + (i * 42), 00, 0), "Point", "gage_star", objFramePoint, Color.white);
        }

        // 3. Name Frame 
        GameObject objNameFrame = UtilNgui.CreateSprite(atlas, UtilNgui.SPRITE_TYPE.SLICED, 1, new Vector3(00, 176, 0), "SpriteFrame", "window_shop_title", rootObj, Color.white);
        objNameFrame.transform.localScale = new Vector3(480, 64, 1);

        // 4. Name Label 
        GameObject objNameLabel = UtilNgui.CreateLabelSimple(fontText, 48, new Vector3(00, 176, 0), 2, 480, "LableName", mStoreData.mItemName, rootObj);

        // 5. Frame Coin  
        GameObject objCoinFrame = UtilNgui.CreateObject(new Vector3(-248, -156, 0), "objFrameCoin", rootObj);
        // Starts with mCoin formatted by "N0", which adds group separators, e.g. "12,000" under an
        // English culture; UpdateStatus overwrites this text with the table price while the level
        // is below 5.
        objLabelCoin = UtilNgui.CreateLabel(StoreManager.mFontCoin, 64.0f, new Vector3(48, -8, 0), 2, 256, "LableCoin", "" + mStoreData.mCoin.ToString("N0"), objCoinFrame, Color.white, UIWidget.Pivot.Left, UILabel.Effect.None, Color.white);
        UtilNgui.CreateSprite(atlas, UtilNgui.SPRITE_TYPE.SIMPLE, 3, new Vector3(00, 00, 0), "SpriteMoneyCoin", "money_coin", objCoinFrame, Color.white);

        // 8. Button Action
        GameObject objButtonAction = UtilNgui.CreateButton(atlas, 2, new Vector3(172, -160, 0), "ButtonBuy", "OnNguiButtonAction", "button_b_buy_off", rootObj, rootObj);

        // 7. Item Description
        GameObject objItemDescriptionLabel = UtilNgui.CreateLabel(fontText, 28, new Vector3(-90, 64, 0), 2, 360, "LableName", mStoreData.mDescription, rootObj, Color.yellow, UIWidget.Pivot.Left, UILabel.Effect.Outline, Color.black);

        // 9. Item Status UI
        GameObject objFrameItemStatus = UtilNgui.CreateObject(new Vector3(-192, 32, 0), "objFrameItemStatus", rootObj);

        GameObject objSpriteItemStatus = UtilNgui.CreateSprite(atlas, UtilNgui.SPRITE_TYPE.SIMPLE, 2, new Vector3(00, 00, 0), "SpriteItemStatus", "locked", objFrameItemStatus, Color.white);

        //10. Item ScreenShot
        string itemSpriteName = mStoreData.mSpriteName;

        // Parented to the status frame together with the lock icon and forced to 192x192, so the
        // icon overlays the screenshot at (-192,32).
        GameObject objSpriteScreenshot = UtilNgui.CreateSprite(atlas, UtilNgui.SPRITE_TYPE.SIMPLE, 1, new Vector3(00, 00, 0), "SpriteScreenShot", itemSpriteName, objFrameItemStatus, Color.white);
        objSpriteScreenshot.transform.localScale = new Vector3(192, 192, 1);

        // output resource
        mObjSpriteScreenshot = objSpriteScreenshot;
        mObjSpriteStatusFrame = objFrameItemStatus;
        mObjSpriteStatusIcon  = objSpriteItemStatus;
        mObjButtonAction      = objButtonAction;

        mObjListStar = objInstStar;
    }

    public override void InitState()
    {

    }

    public override void LoopMainRunning()
    {

    }


    /// <summary>
    /// Level and equipped index are read fresh on each click. Level 0 attempts a purchase; an
    /// equipped weapon below level 5 attempts an upgrade; an owned but unequipped weapon is
    /// equipped. Both purchase paths charge mPurchaseCoin from the last UpdateStatus, and only
    /// successful purchases save GameData immediately.
    /// </summary>
    void OnNguiButtonAction()
    {
        Debug.Log("action : "+mStoreData.mType);

        bool result = false;

        int itemStatus    = GameData.GetItemData(mStoreData.mType, mStoreData.mIndex);
        int itemEquipment = GameData.GetEquipment(mStoreData.mType);

        if (itemStatus == 0)
        {
            result = GameData.TryPurchaseItem(mStoreData.mType, mStoreData.mIndex, mPurchaseCoin);

            if (result == true)
            {
                SoundManager.Play(SoundManager.SE.PURCHASE, 1.0f);
                GameData.Save();
            }
            else
            {
                SoundManager.Play(SoundManager.SE.YES, 1.0f);
                StoreManager.ShowDialog(true);
            }
        }
        else
        {
            if (mStoreData.mIndex == itemEquipment)
            {
                // At level 5 the click neither charges nor changes anything, and only the refresh
                // below runs; UpdateStatus also disables the button in this state.
                if (itemStatus < 5)
                {
                    result = GameData.TryPurchaseLevelup(mStoreData.mType, mStoreData.mIndex, mPurchaseCoin);

                    if (result == true)
                    {
                        SoundManager.Play(SoundManager.SE.PURCHASE, 1.0f);
                        GameData.Save();
                    }
                    else
                    {
                        SoundManager.Play(SoundManager.SE.YES, 1.0f);
                        StoreManager.ShowDialog(true);
                    }
                }
            }
            else
            {
                // Equipping only raises StoreManager's save flag instead of calling GameData.Save
                // directly.
                GameData.SetEquipment(mStoreData.mType, mStoreData.mIndex);
                SoundManager.Play(SoundManager.SE.AIM_02, 1.0f);
                StoreManager.SetSave(true);
            }
        }
        // Runs after every branch, including failed purchases and the level-5 no-op.
        StoreManager.UpdateStoreItemStatus(mStoreData.mType);
    }


    public override void UpdateStatus()
    {
        int itemStatus    = GameData.GetItemData(mStoreData.mType, mStoreData.mIndex);
        int itemEquipment = GameData.GetEquipment(mStoreData.mType);

        UISprite sprite_screenshot   = mObjSpriteScreenshot.GetComponent<UISprite>();
        UISprite sprite_status   = mObjSpriteStatusIcon.GetComponent<UISprite>();
        UIButton button_Action   = mObjButtonAction.GetComponent<UIButton>();
        UISprite sprite_button   = mObjButtonAction.GetComponentInChildren<UISprite>();

        Debug.Log("############################"+itemStatus);

        // The table has five columns (0–4), so at level 5 the lookup is skipped and both the label
        // and mPurchaseCoin keep their previous values. For example, index 4 at level 3 shows
        // "120,000" and stores 120000.
        if (itemStatus < 5)
        {
            UILabel label = objLabelCoin.GetComponent<UILabel>();
            label.text = mWeaponCostList[mStoreData.mIndex][itemStatus].ToString("N0");
            mPurchaseCoin = mWeaponCostList[mStoreData.mIndex][itemStatus];
        }

        UIAtlas.Sprite spriteInfo = null;

        // Stars are hidden through alpha rather than deactivated, so level 2 shows stars 0 and 1
        // and keeps the other three in place but invisible.
        for (int i = 0; i < 5; i++)
        {
            UISprite spriteStar = mObjListStar[i].GetComponent<UISprite>();
            if (i < itemStatus)
            {
                spriteStar.alpha = 1.0f;
            }
            else
            {
                spriteStar.alpha = 0f;
            }
        }

        // status lock
        if (itemStatus == 0)
        {
            mObjButtonAction.SetActive(true);
            button_Action.isEnabled = true;
            sprite_status.spriteName = "locked";
            spriteInfo = StoreManager.mAtlas.GetSprite(sprite_status.spriteName);
            // Changing spriteName does not resize the widget, so the icon's scale is reset from
            // the atlas sprite's outer size after each name change.
            mObjSpriteStatusIcon.transform.localScale = new Vector3(spriteInfo.outer.width, spriteInfo.outer.height, 0);
            sprite_status.color = Color.white;
            sprite_button.spriteName = "button_b_buy_off";
            sprite_screenshot.color = new Color(0.5f, 0.5f, 0.5f);
        }
        else
        {
            // The equipped weapon shows the level-up button while it can still be upgraded; at
            // level 5 the button turns into a disabled, grey "use" button.
            if (mStoreData.mIndex == itemEquipment)
            {
                mObjButtonAction.SetActive(true);
                sprite_status.spriteName = "active";
                sprite_status.color = Color.white;
                sprite_screenshot.color = new Color(1f, 1f, 1f);

                if (itemStatus < 5)
                {
                    button_Action.isEnabled = true;
                    spriteInfo = StoreManager.mAtlas.GetSprite(sprite_status.spriteName);
                    mObjSpriteStatusIcon.transform.localScale = new Vector3(spriteInfo.outer.width, spriteInfo.outer.height, 0);
                    sprite_button.spriteName = "button_levelup_off";
                    sprite_button.color = new Color(1f, 1f, 1f);
                }
                else
                {
                    button_Action.isEnabled = false;
                    spriteInfo = StoreManager.mAtlas.GetSprite(sprite_status.spriteName);
                    mObjSpriteStatusIcon.transform.localScale = new Vector3(spriteInfo.outer.width, spriteInfo.outer.height, 0);
                    sprite_button.spriteName = "button_b_use";
                    sprite_button.color = new Color(0.5f, 0.5f, 0.5f);
                }
            }
            else
            {
                mObjButtonAction.SetActive(true);
                button_Action.isEnabled = true;
                sprite_status.spriteName = "active";
                // Keeps the "active" sprite name but makes it fully transparent, so an owned but
                // unequipped weapon shows no status icon.
                sprite_status.color = Color.clear;
                spriteInfo = StoreManager.mAtlas.GetSprite(sprite_status.spriteName);
                mObjSpriteStatusIcon.transform.localScale = new Vector3(spriteInfo.outer.width, spriteInfo.outer.height, 0);
                sprite_button.spriteName = "button_b_use";
                sprite_button.color = new Color(1f, 1f, 1f);
                sprite_screenshot.color = new Color(1f, 1f, 1f);
            }
        }
    }
}
