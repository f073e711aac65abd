/*
 * Stores which game mode is current and which modes are unlocked in PlayerPrefs, behind a
 * singleton that is created on first use and survives scene loads. GetSington builds the host
 * object on first use. Adding the component runs Awake, which seeds default PlayerPrefs on the
 * first launch. Each property reads or writes PlayerPrefs directly, so the values outlive both the
 * object and the session.
 */
using UnityEngine;

public class ModeInfo : MonoBehaviour {

    /// <summary>
    /// Cached instance, set only by GetSington; a ModeInfo placed in a scene does not fill it.
    /// </summary>
    private static ModeInfo sington;
    /// <summary>
    /// The integer values are what get stored under the NowGameTypeIndex key, so Career is the mode
    /// read when that key is missing.
    /// </summary>
    public enum ModeType
    {
       Career =0,
       Free =1,
       Mission =2
        
    }
    public ModeType nowModeType;
    /// <summary>
    /// PlayerPrefs key names; changing one leaves values saved under the old key unread.
    /// </summary>
    public string _NowGameTypeIndex="NowGameTypeIndex";
    public string _CareerModeIsUnLock = "CareerModeIsUnLock";
    public string _FreeModeIsUnLock = "FreeModeIsUnLock";
    public string _MissionModeIsUnLock = "MissionModeIsUnLock";


    /// <summary>
    /// The host object is named and marked to survive scene loads before the component is added,
    /// and AddComponent runs Awake at once.
    /// </summary>
    public static ModeInfo GetSington()
    {
        if (sington == null)
        {
            GameObject m_sington = new GameObject();
            m_sington.name = "ModeInfoSington";
            DontDestroyOnLoad(m_sington);

            sington = m_sington.AddComponent<ModeInfo>();

        }
        return sington;
    }

    void Awake()
    {
        GameStartSet();
    }

    public void GameStartSet()
    {
       
        // A key that has never been written reads as 0, so this block runs only until
        // FristTime_Set is stored as 1. It makes Career the current mode and unlocks all three
        // modes.
        if (PlayerPrefs.GetInt("FristTime_Set") == 0)
        {
            PlayerPrefs.SetInt(_NowGameTypeIndex, 0);
            PlayerPrefs.SetInt(_MissionModeIsUnLock, 1);
            PlayerPrefs.SetInt(_FreeModeIsUnLock, 1);
            PlayerPrefs.SetInt(_CareerModeIsUnLock, 1);
            PlayerPrefs.SetInt("FristTime_Set", 1);
        }
    }
    public bool FreeModeIsUnlock
    {
        // A missing key reads as 0, which means locked.
        get { return PlayerPrefs.GetInt(_FreeModeIsUnLock) == 0 ? false : true; }
        set { PlayerPrefs.SetInt(_FreeModeIsUnLock, value ? 1 : 0); }
    }

    public bool MissionModeIsUnlock
    {
        get { return PlayerPrefs.GetInt(_MissionModeIsUnLock) == 0 ? false : true; }
        set { PlayerPrefs.SetInt(_MissionModeIsUnLock, value ? 1 : 0); }
    }

    public bool CareerModeIsUnlock
    {
        // Unlike the other two modes, a missing key defaults to 1 here, so Career counts as
        // unlocked even before GameStartSet has run.
        get { return PlayerPrefs.GetInt(_CareerModeIsUnLock,1) == 0 ? false : true; }
        set { PlayerPrefs.SetInt(_CareerModeIsUnLock, value ?1:0); }
    }

    public ModeType NowModeInfo
    {
        get
        {
            // Reads PlayerPrefs on every access and refreshes the serialized field as a side
            // effect; an out-of-range stored int still casts without error.
            nowModeType = (ModeType)PlayerPrefs.GetInt(_NowGameTypeIndex);
            return nowModeType;
        }
        set
        {
            nowModeType = value;
            PlayerPrefs.SetInt(_NowGameTypeIndex, (int)nowModeType);
        }
    }

    /// <summary>
    /// Each of these checks reads the mode from PlayerPrefs again through NowModeInfo.
    /// </summary>
    public bool IsInFreeMode()
    {
        if (NowModeInfo == ModeType.Free)
        {
            return true;
        }
        return false;
    }
    public bool IsInMissionMode()
    {
        if (NowModeInfo == ModeType.Mission)
        {
            return true;
        }
        return false;
    }

    public bool IsInCareerMode()
    {
        if (NowModeInfo == ModeType.Career)
        {
            return true;
        }
        return false;
    }

}
