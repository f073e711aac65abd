/*
 * Drives the scene's lighting through a 24-hour day from a list of per-weather DayTimeData
 * entries, of which the one at index is active. Init, run from Awake in play mode, picks the
 * weather, notes the start time and, unless TimeSystem supplies the time, schedules a first step.
 * FixedUpdate then advances or reads the hour every updateIntervalCount frames and applies the
 * active data's sun angle, light, sky box, ambient and water colour. In editor mode, Update
 * instead pushes the public fields into the scene, and GetNowTimeColorSettingValue keys that look
 * into the active data. FreshEditorInspectorField copies each applied look back into the public
 * fields, and static wrappers reach the instance stored in sington.
 */
using System.Collections.Generic;


using UnityEngine;

using DG.Tweening;

/// <summary>
/// With ExecuteInEditMode, Update and therefore EditorMode also run outside play mode, so field
/// edits show in the scene at once.
/// </summary>
[ExecuteInEditMode]
public class LanvozaDayTimeSystem:MonoBehaviour
{
    /// <summary>
    /// Hours added per second of fixed time. With the default interval of 10 and a fixedDeltaTime
    /// of 0.02, a speed of 1 adds 0.2 hours per step.
    /// </summary>
    public float changeSpeed = 1f;

    public float nowTime;

    private float _nowTime; //用来保存nowtime原来的值

    public bool isEditorMode=false;

    #region SystemValues
    public Light sun;

    public Color sunColor;
    public float lightIntensity;
    public float shadowStrength;

    public Material skyBox;
    public Color skyBoxColor;public float skyBoxColorExposure;

    public Color skyColor;
    public float skyColorIntensity;


    public Material water;
    /// <summary>
    /// Must be above zero, since FixedUpdate takes the frame count modulo this value and NormalMode
    /// multiplies each step by it.
    /// </summary>
    public int updateIntervalCount = 10;
    public string waterColorPropertyName = "_HorizonColor";
    public Color waterColor = Color.blue;
    #endregion

    /// <summary>
    /// Every method that reads datas[index] needs a non-empty list.
    /// </summary>
    public int index;
    public List<DayTimeData> datas=new List<DayTimeData>();

    public DayTimeData nowData;
    public Vector3 nowLightAngle;


    /// <summary>
    /// To control the day time system with TimeSystem or DayTimeSystemClock or local time
    /// </summary>
    public TimeInitType timeInitType;
    
    public enum TimeInitType
    {
        LocalTime,
        LastTime,
        FieldValue,
        TimeSystem,
    }

    private static LanvozaDayTimeSystem sington;
    private bool _initFlag = false;
    public void Init()
    {
        // The flag is set only after the mission-mode check, so outside mission mode a repeated
        // call runs SetTime again.
        if (_initFlag || !Application.isPlaying)
        {
            return;
        }

        // Outside mission mode the scene gets one fixed look at the default 15h, and the object is
        // disabled so FixedUpdate stops advancing.
        if (!ModeInfo.GetSington().IsInMissionMode())
        {
            SetTime();
            gameObject.SetActive(false);
            return;
        }

        _initFlag = true;

        // In a build, editor mode is dropped so that FixedUpdate moves time forward.
        if (!UnityEngine.Application.isEditor && isEditorMode)
        {
            isEditorMode = false;
        }

        ChangeDayTimeData(this.index);

        // Stores the inspector start time so OnDestroy can put it back. With FieldValue the field
        // is the start time and keeps whatever it reaches.
        if (timeInitType != TimeInitType.FieldValue)
        {
            _nowTime = nowTime;
        }

        if (timeInitType == TimeInitType.LocalTime)
        {
            // When a DayTimeSystemClock instance exists, it receives this system; otherwise the
            // hour is taken from GetNowLocalTime.
            if (DayTimeSystemClock.GetSington() != null)
            {
                DayTimeSystemClock.GetSington().Init(this);
            }
            else
            {
                nowTime = DayTimeSystemClock.GetNowLocalTime();
            }
        }
        else if (timeInitType == TimeInitType.LastTime)
        {
            // Resumes from the hour saved by OnDestroy, or keeps the field value if none is
            // stored.
            nowTime = GetPlayerPrefsNowTime(nowTime);
        }

        if (timeInitType != TimeInitType.TimeSystem)
        {
            // The first step runs after half a second, with the delayed call ignoring the time
            // scale.
            DOVirtual.DelayedCall(0.5f, () => { NormalMode(); }, true);
        }

    }

    void Awake()
    {
        sington = this;

         // In the editor with editor mode on, Init is skipped so the fields keep control of the
         // scene.
         if (!isEditorMode || !UnityEngine.Application.isEditor)
        {
            Init();
        }
    }

    public void SetTime(float timeNow = 15)
    {
        // The hour wraps, so 27 becomes 3 and -1 becomes 23.
        nowTime = Mathf.Repeat(timeNow, 24);
        SetNowTimeColorSettingValues();
        FreshEditorInspectorField();
    }

    float GetPlayerPrefsNowTime(float defaultValue)
    {
        return PlayerPrefs.GetFloat("LanvozaDayTimeSystem_NowTime", defaultValue);
    }

    void SetPlayerPrefsNowTime(float targetValue)
    {
        PlayerPrefs.SetFloat("LanvozaDayTimeSystem_NowTime", targetValue);
    }

    #region Update Function
    private void FixedUpdate()
    {
        if (!isEditorMode && Time.frameCount%updateIntervalCount==0)
        {
            if (timeInitType != TimeInitType.TimeSystem)
            {
                NormalMode();
            }
            else
            {
                UseTimeSystem();
            }
        }
        
    }

    private void Update()
    {
       
        if (isEditorMode)
        {
            EditorMode();
        }
    }
    #endregion

    public void AddTime()
    {
        nowTime++;
        NormalMode();
    }

    void EditorMode()
    {
        nowTime = DayTimeData.RepeatDayTime(nowTime);
        // nowTime * 0.0417 runs from 0 at 0h to about 1 at 24h, so 6h gives about 0 degrees and
        // 12h about 90. Unlike GetSundAngle, this ignores the angle ranges.
        nowLightAngle.x = Mathf.Lerp(-90, 270, nowTime * 0.0417f);
        sun.transform.eulerAngles = nowLightAngle;

        //set sun 
        sun.color = sunColor;
        sun.intensity = lightIntensity;
        sun.shadowStrength = shadowStrength;
        if (sun.shadowStrength > 0)
        {
            sun.shadows = LightShadows.Soft;
        }
        else
        {
            sun.shadows = LightShadows.None;
        }

        //set render setting
        RenderSettings.ambientIntensity = skyColorIntensity;
        RenderSettings.ambientSkyColor = skyColor;

        RenderSettings.skybox = skyBox;
        if (RenderSettings.skybox!=null)
        {
            RenderSettings.skybox.SetColor("_Tint", skyBoxColor);
            RenderSettings.skybox.SetFloat("_Exposure", skyBoxColorExposure);
        }
        

        //set water color
        if (water!=null)
        {
            water.SetColor(waterColorPropertyName, waterColor);
        }
    }

    public void ClearNowCurveData()
    {
        datas[index].ClearData();
    }

    public void NormalMode()
    {
        // Worked example: with a speed of 1, an interval of 10 and a step of 0.02, 23.9 becomes
        // 24.1, which wraps to 0.1.
        nowTime += changeSpeed * updateIntervalCount* Time.fixedDeltaTime;
        nowTime = Mathf.Repeat(nowTime, 24);

        SetNowTimeColorSettingValues();

        FreshEditorInspectorField();
    }

    public void UseTimeSystem()
    {
        // TimeSystem's seconds are reduced to one day and then converted to hours: 90000 % 86400 =
        // 3600, and 3600 / 3600 = 1h.
        nowTime = (float) (TimeSystem.GetSingle().nowTime % 86400) / 3600;

        SetNowTimeColorSettingValues();

        FreshEditorInspectorField();
    }

    public void SetNowTimeColorSettingValues()
    {
        // Only the x angle follows the time; y and z keep their field values.
        nowLightAngle.x = datas[index].GetSundAngle(nowTime);
        sun.transform.eulerAngles = nowLightAngle;

        datas[index].ApplyDataToCurrentScene(nowTime, sun);

        //set water color
        if (water != null)
        {
            water.SetColor(waterColorPropertyName, datas[index].GetWaterColor(nowTime));
        }
        FreshEditorInspectorField();
    }

    public void DeleteNowTimeKey()
    {
        SetNowTimeColorSettingValues();
        // A key is matched by exact float equality, so nothing is removed unless nowTime equals
        // its time exactly.
        datas[index].DeleteData(nowTime);
    }

    void FreshEditorInspectorField()
    {
        //set sun 
        sunColor =sun.color;
        lightIntensity =sun.intensity;
        shadowStrength = sun.shadowStrength;
        if (sun.shadowStrength > 0)
        {
            sun.shadows = LightShadows.Soft;
        }
        else
        {
            sun.shadows = LightShadows.None;
        }

        //set render setting
        skyColorIntensity = RenderSettings.ambientIntensity;
        skyColor = RenderSettings.ambientSkyColor;
        skyBox = RenderSettings.skybox;
        // Tint, exposure and water colour are read from the active curves at nowTime rather than
        // from the materials.
        skyBoxColor = datas[index].GetSkyBoxColor(nowTime);
        skyBoxColorExposure = datas[index].GetSkyBoxExposure(nowTime);

        waterColor = datas[index].GetWaterColor(nowTime);
    }


    public void GetNowTimeColorSettingValue()
    {
        // The ambient colour is read from RenderSettings, so in editor mode it is the skyColor
        // that EditorMode pushed.
        datas[index].SetData(nowTime, sun, skyBox, skyBoxColor, skyBoxColorExposure, RenderSettings.ambientSkyColor, waterColor );
    }
    
    public void AddNewData()
    {
        DayTimeData newData = new DayTimeData();
        newData.name = "NewData"+datas.Count;
        datas.Add(newData);
    }

    public void ChangeDayTimeData(string dayTimeDataName)
    {
        for (int i = 0; i < datas.Count; i++)
        {
            // The first entry with a matching name wins; an unknown name leaves the weather
            // unchanged.
            if (datas[i].name == dayTimeDataName)
            {
                ChangeDayTimeData(i);
                break;
            }
        }
    }

    public void ChangeDayTimeData(int targetIndex)
    {        
        // With three entries, 5 becomes 2 and -1 becomes 0. Only the chosen weather keeps its
        // special effect on.
        index = Mathf.Clamp(targetIndex, 0, datas.Count - 1);

        for (int i = 0; i < datas.Count; i++)
        {
            datas[i].ToggleSpecialWeatherEffect(i == index);    
        }
    }

    public static LanvozaDayTimeSystem GetSington()
    {
        if (!Application.isPlaying)
        {
            // Outside play mode the instance is searched for on every call; in play mode it is the
            // one Awake stored.
            sington = FindObjectOfType<LanvozaDayTimeSystem>();
            return sington;
        }

        return sington;
    }

    public static void ChangeWeather(string dayTimeDataName)
    {
        if (GetSington()!=null)
        {
            GetSington().ChangeDayTimeData(dayTimeDataName);
        }
    }

    public static void ChangeWeather(int index)
    {
        if (GetSington() != null)
        {
            GetSington().ChangeDayTimeData(index);
        }
    }

    public static void StopSpecialWeatherEffect(bool flag)
    {
        if (GetSington()!=null )
        {
            // Turns the active weather's effect on for true and off for false, without changing
            // the weather.
            GetSington().datas[GetSington().index].ToggleSpecialWeatherEffect(flag);
        }
    }

    private void OnDestroy()
    {
        if (timeInitType==TimeInitType.LastTime)
        {
            SetPlayerPrefsNowTime(nowTime);
        }

        // Except with FieldValue, the start time captured in Init is put back into the field.
        if (timeInitType != TimeInitType.FieldValue)
        {
            nowTime = _nowTime;
        }
    }
}
