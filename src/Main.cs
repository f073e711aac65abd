/*
 * Lazily created singleton that survives scene loads, starts the GDE data manager and wraps access
 * to its data. Sington builds the Main object on first use, and AddComponent runs Awake, which
 * loads gde_data before Sington returns. GetUserData caches the UserData record. The money helpers
 * send every change through AdjustMoney, which refuses a payment larger than the balance. The
 * unlock-item helpers track a stock count in which -1 means unlimited.
 */
using UnityEngine;
using GameDataEditor;
using System.Collections.Generic;
using DarkTonic.MasterAudio;

public class Main : MonoBehaviour
{
    public int nowLevel = 1;
    public int nowCoins;
    private static bool _isBackFromLevel=false;
    public static bool isBackFromLevel
    {
        get { return _isBackFromLevel; }
        set { _isBackFromLevel = value; }
    }

    void Awake()
    {
        GDEDataManager.Init("gde_data");
    }

    [SerializeField]
    GDEUserDataData _userData;

    public Dictionary<string, object> GetGameDate()
    {
        return GDEDataManager.DataDictionary;
    }

    public List<string> GetKeysBySchema(string schemaName)
    {
        List<string> keyList;
        GDEDataManager.GetAllDataKeysBySchema(schemaName,out keyList);
        return keyList;
    }

    public GDELevelDataData GetNowLevelData(int levelIndex)
    {
        GDELevelDataData retur;
        // Level records are keyed as level plus the index, so index 3 reads level3.
        GetGameDate().TryGetCustom<string, object, GDELevelDataData>("level" + levelIndex, out retur);
        return retur;
    }

    public GDEUserDataData GetUserData()
    {
        // The dictionary is read only while the cached record is null or empty; after that the
        // cached record is reused.
        if (GDEDataExtensions.IsNullOrEmpty<GDEUserDataData>(_userData))
        {
            GetGameDate().TryGetCustom<string, object, GDEUserDataData>("UserData", out _userData);
        }

        return _userData;
    }

	[ContextMenu("TestNextCarAndReload")]
	void TestNextCarAndReload(){
		List<string> allKeys = GDEDataExtensions.GetKeysList<GDECarData> ();
		// Adding Count before the modulo keeps the index in range: with 4 cars and the last one
		// current (index 3), (3+1+4)%4 gives 0, and an unknown car (IndexOf -1) also gives 0.
		GetUserData ().nowcar = allKeys [(allKeys.IndexOf (GetUserData ().nowcar) + 1 + allKeys.Count) % allKeys.Count];
		Application.LoadLevel (Application.loadedLevelName);
	}

    private static Main mainSington=null;

    public static bool CheckEnoughtMoney(int count)
    {
        if (Sington().GetUserData().money>=count)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public static void EarnMoney(int count,bool playSoundEffect = true)
    {
        AdjustMoney(count, playSoundEffect);
    }

    public static bool PayMoeny(int count, bool playSoundEffect = true)
    {
        return AdjustMoney(-count, playSoundEffect);
    }

    public static bool AdjustMoney(int countOffset, bool playSoundEffect)
    {
        // Earnings always apply. A payment of 50 with 30 money returns false and changes nothing;
        // with 80 money it leaves 30.
        if (countOffset >= 0 || CheckEnoughtMoney(-countOffset))
        {
            Sington().GetUserData().money += countOffset;

            if (playSoundEffect)
            {
                MasterAudio.PlaySound("Buy");
            }

            return true;
        }
        return false;
    }
    
	void Update () 
	{
	}
    
    public static Main Sington()
    {
        if (mainSington == null)
        {
            GameObject mainObject = new GameObject();
            mainObject.name=("Main");
            // Keeps the singleton and its cached user data alive across scene loads.
            DontDestroyOnLoad(mainObject);
            mainSington = mainObject.AddComponent<Main>();
            return mainSington;
        }

        return mainSington;
    }

    public static void SellUnlockItems(GDEUnLockItemData item)
    {
        if (item == null)
        {
            Debug.LogError("GDEUnLockItemData Item is null");
            return;
        }

        // Unlimited stock is never decremented, and its linked item is not sold.
        if (item.goodCount == -1)
        {
            // Do noting
            return;
        }

        else if (item.goodCount > 0)
        {
            // Selling the last unit leaves 0, which CheckUnlockItemsAvailable treats as sold out.
            // Each sale also sells one unit of the item named by firstPurchaseUnlock, following
            // that chain recursively.
            item.goodCount--;
            if (!string.IsNullOrEmpty(item.firstPurchaseUnlock))
            {
                GDEUnLockItemData unlockItem;
                GDEDataManager.DataDictionary.TryGetCustom(item.firstPurchaseUnlock, out unlockItem);
                SellUnlockItems(unlockItem);
            }
        }

        else
        {
            Debug.LogError(item.Key + " --> Good have been sell out. Shouldn't be selled again");
        }
    }

    public static bool CheckUnlockItemsAvailable(GDEUnLockItemData item)
    {
        // Only exactly zero counts as sold out, so -1 and any positive count are both available.
        if (item.goodCount == 0)
        {
            return false;
        }

        return true;
    }

}
