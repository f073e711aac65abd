/*
 * Garage detail cell for a wheel, paint or image item. SetData stores the item and redraws the
 * cell. A click marks the cell selected in its ViewRoot, records the item on the Garage and posts
 * a change notification, for locked items as well. Locked clicks also shake and open the unlock
 * prompt. Its callbacks pay with cash (BuyYes), pay with diamonds (BuyYesByGole, used for images)
 * or unlock for free (WatchBuyOk).
 */
using UnityEngine;
using GameDataEditor;
using UnityEngine.UI;
using DarkTonic.MasterAudio;

public class ItemView : MonoBehaviour 
{
    public enum ItemType
    {
        wheel,paint,image
    }
    public GDEItemData _data;
    public Image view;
    public GameObject lockObj;

    public ItemType type;

    public ViewRoot viewRoot;

    public GameObject selected;

    
    public void SetData(GDEItemData data)
    {
        _data = data;
        RefreshCellView();
    }
    public void RefreshCellView()
    {
        // The lock overlay follows the stored flag. Paint shows its colour on the image; the other
        // types show an icon loaded from Resources/Icon under the item's icon name.
        SetLock(!_data.isunlcok);
        if (type == ItemType.paint)
        {
            view.color = _data.paintcolor;
            
        }
        else if( type==ItemType.wheel)
        {
            // overrideSprite is displayed in place of the Image's own sprite and leaves that
            // sprite field untouched.
            view.overrideSprite=Resources.Load<Sprite>("Icon/" + _data.icon);
        }
        else
        {
            view.overrideSprite = Resources.Load<Sprite>("Icon/" + _data.icon);
        }
    }
    public void SetLock(bool isLock=true)
    {
        lockObj.SetActive(isLock);
    }

    public void OnClick()
    {
        viewRoot.ChangeSelected(this);
        Garage.garage.choosedInDetail = _data;
        if (_data.isunlcok)
        {
            // An unlocked pick closes any prompt left open by an earlier locked pick.
            WatchAdToUnlockItem.CloseInfo();
        }
        else
        {
            UITween.ShowTween("ItemShake");
            if (type == ItemType.paint)
            {
                WatchAdToUnlockItem.AddInfo(gameObject, "Do you wanna unlock this paint?", _data.money.ToString(),
                    "BuyYes", "WatchBuyOk");
            }

            if (type == ItemType.wheel)
            {
                WatchAdToUnlockItem.AddInfo(gameObject, "Do you wanna unlock this tyre?", _data.money.ToString(),
                    "BuyYes", "WatchBuyOk");
            }

            if (type == ItemType.image)
            {
                WatchAdToUnlockItem.AddInfo(gameObject, "Do you wanna unlock this image?", _data.money.ToString(),
                    "BuyYesByGole", "WatchBuyOk");
            }   
        }
        ChangeData();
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

        if (type == ItemType.image)
        {
            NotificationCenter.DefaultCenter.PostNotification(this, "ChangeImage"); 
        }
    }
    void WatchBuyOk()
    {
        _data.isunlcok = true;
        SetLock(false);
        ChangeData();
        MasterAudio.PlaySound("Buy");
    }

    void BuyYes()
    {
        if (Main.Sington().GetUserData().money >= _data.money)
        {
            Main.Sington().GetUserData().money -= _data.money;
            _data.isunlcok = true;
            SetLock(false);
            ChangeData();
            MasterAudio.PlaySound("Buy");
        }
        else
        {
            InfoWindowsCtrl.AddInfo(gameObject, "Not enough cash!\nDo you wanna buy some?", "GoShop");      
        }
    }
    void BuyYesByGole()
    {
        // Images are priced in diamonds through the same money field: a price of 20 needs at least
        // 20 diamonds and leaves cash untouched.
        if (Main.Sington().GetUserData().diamond >= _data.money)
        {
            Main.Sington().GetUserData().diamond -= _data.money;
            _data.isunlcok = true;
            SetLock(false);
            ChangeData();  
            MasterAudio.PlaySound("Buy");
        }
        else
        {
            // The diamond shortfall prompt names no shop callback; it passes true and FreashPage
            // instead.
            InfoWindowsCtrl.AddInfo(gameObject, "Not enough diamond!", "" , true, "FreashPage");   
        }
    }
    void GoShop()
    {
        GameObject.FindObjectOfType<TopBarW>().OnCashClick();
    }

    public void SetChoosed(bool isChoosed)
    {
        // SetActive is called only when the requested state differs from the current one.
        if (selected.activeSelf != isChoosed)
        {
            selected.SetActive(isChoosed);
        }
    }
}
