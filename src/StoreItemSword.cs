/*
 * Builds the NGUI widgets for one store entry under this GameObject and restyles them to match the
 * item's owned and equipped state in GameData. Setup creates the frame, title, price, description,
 * screenshot, buy button and status icon, and keeps the screenshot, status icon and button in
 * fields that UpdateStatus reads, so Setup must run before UpdateStatus. A click reaches
 * OnNguiButtonAction, which buys the item when GameData reports status 0 and equips it otherwise.
 * It then passes the item type to StoreManager.UpdateStoreItemStatus. The price charged is always
 * mStoreData.mCoin.
 */
using UnityEngine;
using System;
public class StoreItemSword : StoreItem
{
    GameObject objLabelCoin;

    /// <summary>
    /// Set once by Setup so UpdateStatus can restyle these widgets without searching the hierarchy.
    /// </summary>
    GameObject mObjSpriteScreenshot;
    GameObject mObjSpriteStatusFrame;
    GameObject mObjSpriteStatusIcon;
    GameObject mObjSpriteButtonAction;

	public void Setup()
	{
        UIFont fontText = StoreManager.mFontText;
        UIFont fontCoin = StoreManager.mFontCoin;
        UIAtlas atlas = StoreManager.mAtlas;
        
        GameObject rootObj = gameObject;
        // The 640x452 background is centred on the root, so it reaches ±226 vertically; the title
        // frame at y=176 with height 64 spans 144 to 208 and stays inside it.
        GameObject objFrame = UtilNgui.CreateSprite(atlas, UtilNgui.SPRITE_TYPE.SIMPLE, 0, new Vector3(00, 00, 0), "SpriteFrame", "seat_machine", rootObj, Color.white);
        objFrame.transform.localScale = new Vector3(640, 452, 1);

        // 1. Name Frame 
        GameObject objNameFrame = UtilNgui.CreateSprite(atlas, UtilNgui.SPRITE_TYPE.SLICED, 1, new Vector3(00, 176, 0), "SpriteFrame", "window_shop_title", rootObj, Color.white);
        objNameFrame.transform.localScale = new Vector3(480, 64, 1);

        // 2. Name Label 
        GameObject objNameLabel = UtilNgui.CreateLabelSimple(fontText, 48, new Vector3(00, 176, 0), 2, 480, "LableName", mStoreData.mItemName, rootObj);

        // 3. Frame Coin  
        GameObject objCoinFrame = UtilNgui.CreateObject(new Vector3(-248, -156, 0), "objFrameCoin", rootObj);
        // Left pivot at x=48 makes the price grow rightward from the coin icon at the frame
        // origin; the number is written without group separators, e.g. "12000".
        objLabelCoin = UtilNgui.CreateLabel(StoreManager.mFontCoin, 64.0f, new Vector3(48, -8, 0), 2, 160, "LableCoin", ""+mStoreData.mCoin, objCoinFrame, Color.white, UIWidget.Pivot.Left, UILabel.Effect.None, Color.white);
        UtilNgui.CreateSprite(atlas, UtilNgui.SPRITE_TYPE.SIMPLE, 3, new Vector3(00, 00, 0), "SpriteMoneyCoin", "money_coin", objCoinFrame, Color.white);

        // 5. Item Description
        GameObject objItemDescriptionLabel = UtilNgui.CreateLabel(fontText, 32, new Vector3(00, 00, 0), 2, 240, "LableName", mStoreData.mDescription, rootObj, Color.yellow, UIWidget.Pivot.Left, UILabel.Effect.Outline, Color.black);

        // 7. Item ScreenShot
        string itemSpriteName = mStoreData.mSpriteName;
        // Sits at x=-144, the same spot as the status frame below, so the lock or active icon is
        // drawn over the screenshot.
        GameObject objSpriteScreenshot = UtilNgui.CreateSprite(atlas, UtilNgui.SPRITE_TYPE.SIMPLE, 1, new Vector3(-144, 0, 0), "SpriteScreenShot", itemSpriteName, rootObj, Color.white);

        // 8. Button Action
        GameObject objButtonAction = UtilNgui.CreateButton(atlas, 2, new Vector3(172, -160, 0), "ButtonBuy", "OnNguiButtonAction", "button_b_buy_off", rootObj, rootObj);

        // 9. Item Status UI
        GameObject objFrameItemStatus = UtilNgui.CreateObject(new Vector3(-144, 0, 0), "objFrameItemStatus", rootObj);
        GameObject objSpriteItemStatus = UtilNgui.CreateSprite(atlas, UtilNgui.SPRITE_TYPE.SIMPLE, 2, new Vector3(00, 00, 0), "SpriteItemStatus", "locked", objFrameItemStatus, Color.white);

        // output resource
        mObjSpriteScreenshot = objSpriteScreenshot;
        mObjSpriteStatusFrame = objFrameItemStatus;
        mObjSpriteStatusIcon = objSpriteItemStatus;
        mObjSpriteButtonAction = objButtonAction;
    }

    public override void InitState()
    {

    }

    public override void LoopMainRunning()
    {

    }

    /// <summary>
    /// Status is read fresh on each click rather than trusted from the last redraw. A successful
    /// purchase saves GameData at once, while equipping only raises StoreManager's save flag.
    /// </summary>
    void OnNguiButtonAction()
    {
        int itemStatus = GameData.GetItemData(mStoreData.mType, mStoreData.mIndex);

        if (itemStatus == 0)
        {
            bool result = GameData.TryPurchaseItem(mStoreData.mType, mStoreData.mIndex, mStoreData.mCoin);

            if (result == true)
            {
                SoundManager.Play(SoundManager.SE.PURCHASE, 1.0f);
                GameData.Save();
            }
            else
            {
                SoundManager.Play(SoundManager.SE.YES, 1.0f);
                // A failed purchase plays a sound and opens the StoreManager dialog; nothing in
                // GameData is changed here.
                StoreManager.ShowDialog(true);
            }
        }
        else
        {
            Debug.Log("action : " + mStoreData.mType);
            GameData.SetEquipment(mStoreData.mType, mStoreData.mIndex);
            SoundManager.Play(SoundManager.SE.AIM_02, 1.0f);
            StoreManager.SetSave(true);
        }
        // Runs after every branch, including a failed purchase, so the displayed state follows
        // whatever GameData now holds.
        StoreManager.UpdateStoreItemStatus(mStoreData.mType);
    }

    /// <summary>
    /// Chooses one of three looks from GameData: status 0 is locked, a non-zero status whose index
    /// matches the equipped index is equipped, and any other non-zero status is owned but not
    /// equipped.
    /// </summary>
    public override void UpdateStatus()
    {
        int itemStatus = GameData.GetItemData(mStoreData.mType, mStoreData.mIndex);
        int itemEquipment = GameData.GetEquipment(mStoreData.mType);

        UISprite sprite_screenshot = mObjSpriteScreenshot.GetComponent<UISprite>();
        UISprite sprite_status = mObjSpriteStatusIcon.GetComponent<UISprite>();
        UIButton button_Action = mObjSpriteButtonAction.GetComponent<UIButton>();
        // Finds the first UISprite on the button or below it; the button's face is swapped through
        // this sprite, not through the UIButton.
        UISprite sprite_button = mObjSpriteButtonAction.GetComponentInChildren<UISprite>();

        UIAtlas.Sprite spriteInfo = null;

        if (itemStatus == 0)
        {
            mObjSpriteButtonAction.SetActive(true);

            button_Action.isEnabled = true ;
            
            sprite_status.spriteName = "locked";
            spriteInfo = StoreManager.mAtlas.GetSprite(sprite_status.spriteName);
            // Changing spriteName does not resize the widget, so the icon's scale is reset to the
            // atlas sprite's outer width and height each time the name is set.
            mObjSpriteStatusIcon.transform.localScale = new Vector3(spriteInfo.outer.width, spriteInfo.outer.height, 0);
            sprite_status.color = Color.white;
            sprite_button.spriteName = "button_b_buy_off";
            // A half-grey tint dims the screenshot while the item is still locked.
            sprite_screenshot.color = new Color(0.5f, 0.5f, 0.5f);
        }
        else
        {
            if (mStoreData.mIndex == itemEquipment )
            {
                mObjSpriteButtonAction.SetActive(true);
                // The equipped item cannot be re-equipped, so the "use" button is disabled and
                // tinted grey.
                button_Action.isEnabled = false;
                sprite_status.spriteName = "active";
                sprite_status.color = Color.white;
                spriteInfo = StoreManager.mAtlas.GetSprite(sprite_status.spriteName);
                mObjSpriteStatusIcon.transform.localScale = new Vector3(spriteInfo.outer.width, spriteInfo.outer.height, 0);
                sprite_button.spriteName = "button_b_use";
                sprite_button.color = new Color(0.5f, 0.5f, 0.5f);
                sprite_screenshot.color = new Color(1f, 1f, 1f);
            }
            else
            {
                mObjSpriteButtonAction.SetActive(true);
                button_Action.isEnabled = true;
                sprite_status.spriteName = "active";
                // The sprite name stays "active" but a clear colour hides it, so an owned but
                // unequipped item shows no icon.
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
