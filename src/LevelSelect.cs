/*
 * Level selection page that builds one LevelIcon per LevelData key and draws each icon from its
 * stored unlock flag and star count. The unlock-all button starts a purchase through SDKManager.
 * On success BuySucceeded marks every level unlocked, redraws the icons the same way Start does
 * and refreshes the button. SetLevelButtonState shows that button only while some level is still
 * locked.
 */
using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;
using DarkTonic;

public class LevelSelect : SDKComponent
{
    public LevelListMaker maker;
    public SelectType1 pageSelect;
    List<GameObject> levelList;

    public string unlockAllLevelKey;
    public GameObject allLevelButton;
	void Start () 
	{
        List<string> keys = new List<string>();
        keys = Main.Sington().GetKeysBySchema("LevelData"); 
        // levelList[i] is paired with keys[i], which relies on the maker returning keys.Count
        // icons in key order.
        levelList=maker.MakeList(keys.Count);
        for(int i=0;i<levelList.Count;i++)
        {

            GDELevelDataData data;
            Main.Sington().GetGameDate().TryGetCustom<string,object, GDELevelDataData>(keys[i],out data);
                
            
            // Keys must be five characters followed by a number: for level12, Remove(0, 5) leaves
            // 12, and anything else makes int.Parse throw.
            levelList[i].GetComponent<LevelIcon>().level = int.Parse(data.Key.Remove(0, 5));
            levelList[i].GetComponent<LevelIcon>().starCount = data.nowStars;

            if (!data.isunlcok)
            {
                levelList[i].GetComponent<LevelIcon>().SetLock();
            }
            else
            {
                levelList[i].GetComponent<LevelIcon>().SetUnLock();
            }
        }
        SetLevelButtonState();
	}

    public void Back()
    {
        Loading.LoadScene("Garage", "Loading");
    }


    public void UnlockAllLevelClicked()
    {
        // This only starts the purchase; the unlocking happens in the BuySucceeded override.
        SDKManager.Instance().BillItem(this, unlockAllLevelKey);
        AnalyticsEvent.LogUnlockItemClickEvent("All level", "ByDollar");
    }

    public override void BuySucceeded()
    {
        // The flags are set on the objects returned by this list, while the redraw below reads
        // each level again by key from the game data.
        List<GDELevelDataData> all = GDEDataExtensions.GetDataList<GDELevelDataData>();

        for (int i = 0; i < all.Count; i++)
        {
            all[i].isunlcok = true;
        }

        List<string> keys = new List<string>();
        keys = Main.Sington().GetKeysBySchema("LevelData"); 
        for (int i = 0; i < levelList.Count; i++)
        {

            GDELevelDataData data;
            Main.Sington().GetGameDate().TryGetCustom<string,object, GDELevelDataData>(keys[i],out data);
                
            
            levelList[i].GetComponent<LevelIcon>().level = int.Parse(data.Key.Remove(0, 5));
            levelList[i].GetComponent<LevelIcon>().starCount = data.nowStars;

            if (!data.isunlcok)
            {
                levelList[i].GetComponent<LevelIcon>().SetLock();
            }
            else
            {
                levelList[i].GetComponent<LevelIcon>().SetUnLock();
            }
        }

        SetLevelButtonState();

        AnalyticsEvent.LogUnlockItemSuccessEvent("All level", "ByDollar");
    }

    public void SetLevelButtonState()
    {
        // Starting at false means an empty level list hides the button; the first locked level
        // found is enough to show it.
        bool isLock = false;
        List<GDELevelDataData> all = GDEDataExtensions.GetDataList<GDELevelDataData>();

        for (int i = 0; i < all.Count; i++)
        {
            if (!all[i].isunlcok)
            {
                isLock = true;
                break;
            }
        }
        allLevelButton.SetActive(isLock);
    }
}
