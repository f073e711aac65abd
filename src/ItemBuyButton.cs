/*
 * Shop cell for one wheel, paint or board item held in a GDEItemData. LoadData draws it locked or
 * unlocked. Clicking an unlocked item posts a change notification, and clicking a locked one opens
 * the unlock prompt. The prompt later calls BuyYes, which pays with cash, or WatchBuyOk, which
 * unlocks for free; both then end the same way as an unlocked click. GoShop is the callback handed
 * to the not-enough-cash window.
 */
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;
using DarkTonic.MasterAudio;

public class ItemBuyButton : MonoBehaviour 
{
    public Image paintColor, button, carlock;
    public Text needmoney;
    /// <summary>
    /// Filled by LoadData and read by every other method, so LoadData must run before any click.
    /// </summary>
    public GDEItemData data;
    public enum ItemType
    {
        wheel,paint,board
    }
    public ItemType type;

	void Start () 
	{
	
	}
    
    public void LoadData(GDEItemData ndata)
    {
        data = ndata;
        if (data.isunlcok)
        {
            SetUnLock();
        }
        else
        {
            SetLock();
        }
    }
	
	public void OnClick()
    {
        MasterAudio.PlaySound("Menu_Click01");
        if(data.isunlcok)
        {
            ChangeData();
        }
        else
        {
            if (type == ItemType.paint)
            {
                // The last two strings must match the names of BuyYes and WatchBuyOk below, since
                // the prompt refers to them only by name.
                WatchAdToUnlockItem.AddInfo(gameObject, "Do you wanna unlock this paint?", data.money.ToString(), 
                    "BuyYes", "WatchBuyOk"); 
            }

            if (type == ItemType.wheel)
            {
                WatchAdToUnlockItem.AddInfo(gameObject, "Do you wanna unlock this tyre?", data.money.ToString(), 
                    "BuyYes", "WatchBuyOk"); 
            }

            if (type == ItemType.board)
            {
                WatchAdToUnlockItem.AddInfo(gameObject, "Do you wanna unlock this side rail?", data.money.ToString(),
                    "BuyYes", "WatchBuyOk"); 
            }   
        }
    }

    /// <summary>
    /// Unlocks without touching the user's money.
    /// </summary>
    void WatchBuyOk()
    {
        data.isunlcok=true;
        SetUnLock();
        ChangeData();
        MasterAudio.PlaySound("Buy");
    }

    void ChangeData()
    {
        if (type == ItemType.paint)
        {
            NotificationCenter.DefaultCenter.PostNotification(this, "ChangeColor");
        }

        if (type == ItemType.wheel)
        {
            NotificationCenter.DefaultCenter.PostNotification(this, "ChangeWheel");
        }
        if(type==ItemType.board)
        {
            NotificationCenter.DefaultCenter.PostNotification(this, "ChangeBoard"); 
        }
    }
    
    void BuyYes()
    {
        // With 300 money and a price of 250 the check passes and 50 is left; with 200 money
        // nothing changes and the cash prompt opens instead.
        if (Main.Sington().GetUserData().money >= data.money)
        {
            Main.Sington().GetUserData().money -= data.money;
            data.isunlcok = true;
            SetUnLock();
            ChangeData();
            MasterAudio.PlaySound("Buy");
        }
        else
        {
            InfoWindowsCtrl.AddInfo(gameObject, "Not enough cash!\nDo you wanna buy some?", "GoShop");   
        }
    }
    void GoShop()
    {
        GameObject.FindObjectOfType<TopBarW>().OnCashClick();
    }

    void SetLock()
    {
        // Only the paint branch shows this darkened tint: a paint colour of (1, 0.4, 0) is drawn
        // as (0.5, 0.2, 0), with alpha forced back to 1.
        Color tint = data.paintcolor*0.5f;
        if (type == ItemType.paint)
        {
            tint.a = 1;
            paintColor.color = tint;  
        }

        if (type == ItemType.wheel)
        {
            tint = Color.white * 0.5f;
            tint.a = 1;
            paintColor.sprite= Resources.Load<Sprite>("Icon/"+data.icon);
            paintColor.SetNativeSize();
        }

        if (type == ItemType.board)
        {
            tint = Color.white * 0.5f;
            tint.a = 1;
            paintColor.SetNativeSize();
        }
        // The button frame is greyed at full alpha in the same way for every type.
        tint = Color.white * 0.5f;
        tint.a = 1;
        button.color = tint;

        carlock.gameObject.SetActive(true);
        needmoney.text = "" + data.money;
    }

    void SetUnLock()
    {
        // Wheel and board then replace this colour with white, so their icon sprites are drawn
        // unaltered.
        paintColor.color = data.paintcolor;
        if (type == ItemType.wheel)
        {
            paintColor.sprite = Resources.Load<Sprite>("Icon/" + data.icon);
            paintColor.SetNativeSize();
            paintColor.color = Color.white;
        }
        if (type == ItemType.board)
        {
            // A board shows the shared Installed icon instead of its own icon.
            paintColor.sprite = Resources.Load<Sprite>("Icon/Installed");
            paintColor.SetNativeSize();
            paintColor.color = Color.white;
        }

        button.color = Color.white;

        carlock.gameObject.SetActive(false);
    }
}
