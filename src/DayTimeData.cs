using System;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Each channel is a separate curve, so a colour key is three keys at the same time; alpha is never
/// stored and GetColor returns alpha 1.
/// </summary>
[Serializable]
public class ColorCurveData
{
    public AnimationCurve R=new AnimationCurve();
    public AnimationCurve G = new AnimationCurve();
    public AnimationCurve B = new AnimationCurve();

    public void Clear()
    {
        R = new AnimationCurve();
        B = new AnimationCurve();
        G = new AnimationCurve();
    }

    /// <summary>
    /// Writes the same time to all three curves; DeleteColor must be given that exact time to
    /// remove them together.
    /// </summary>
    public void AddColor(Color inputColor,float time)
    { 
        DayTimeData.AnimationCurveAddKey(ref R, time, inputColor.r);
        DayTimeData.AnimationCurveAddKey(ref G, time, inputColor.g);
        DayTimeData.AnimationCurveAddKey(ref B, time, inputColor.b);
    }

    public void DeleteColor(float time)
    { 
        DayTimeData.AnimationCurveDeleteKey(ref R, time);
        DayTimeData.AnimationCurveDeleteKey(ref G, time); 
        DayTimeData.AnimationCurveDeleteKey(ref B, time);
    }

    public Color GetColor(float time)
    {
        return new Color(R.Evaluate(time), G.Evaluate(time), B.Evaluate(time));
    }
}

[Serializable]
public class SkyBoxData
{
    /// <summary>
    /// sky box name
    /// </summary>
    public string name = string.Empty;
    public Material skyBoxMaterial;

    /// <summary>
    /// Defaults to the whole 0-24 day with the key at midday; y is the key time and only x and z
    /// are checked by InTimeRange.
    /// </summary>
    public Vector3 timeRange = new Vector3(0, 24 * 0.5f, 24);

    public SkyBoxData(Material targetSky,float time)
    {
        name = targetSky != null ? targetSky.name : string.Empty;
        skyBoxMaterial = targetSky;

        timeRange = new Vector3(0, time, 24);
    }

    public bool InTimeRange(float time)
    {
        // Both ends are inclusive, so with the default range 0 and 24 both count as inside.
        return timeRange.x <= time && timeRange.z >= time;
    }
}

[Serializable]
public class SunLightDirectionRange
{    
    /// <summary>
    /// Time limit, this means start time and end time
    /// </summary>
    public Vector2 timeRange = new Vector2(0, 24);

    /// <summary>
    /// angle limit in x axle, x means start angle, and y means end angle
    /// </summary>
    public Vector2 angleLimit = new Vector2(-90, 270);

    public bool IsInTimeRange(float nowTime)
    {
        if (timeRange.x <= nowTime && nowTime <= timeRange.y)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The time is not clamped, so outside timeRange the angle extrapolates past angleLimit; a
    /// zero-length range divides by zero. Example: range 6-18 over -90..270 at 12 gives 90.
    /// </summary>
    public float GetAngle(float nowTime)
    {
        return Mathf.Lerp(angleLimit.x, angleLimit.y, (nowTime - timeRange.x) / (timeRange.y - timeRange.x));
    }


}

/// <summary>
/// One weather's day: curves over the 24 hours of the day for the sun's colour, intensity and
/// shadow strength, the sky box's tint and exposure, the ambient sky colour and the water colour,
/// the sky boxes keyed at their times and the sun's angle ranges.
/// </summary>
[Serializable]
public class DayTimeData
{
    public string name = string.Empty;

    public ColorCurveData sunColor = new ColorCurveData();
    public AnimationCurve sunIntensity = new AnimationCurve();
    public AnimationCurve shadowStrength = new AnimationCurve();

    public List<SkyBoxData> skyBoxs = new List<SkyBoxData>();
    public ColorCurveData skyBoxColor = new ColorCurveData();
    public AnimationCurve skyBoxExposure = new AnimationCurve();

    public ColorCurveData ambientSkyColor = new ColorCurveData();
    public ColorCurveData waterColor = new ColorCurveData();

    public List<SunLightDirectionRange> sunAngleRanges = new List<SunLightDirectionRange>();

    /// <summary>
    /// Rain, snow or fog of this weather; only the weather in use has it on.
    /// </summary>
    public GameObject specialWeatherEffect;

    /// <summary>
    /// The first angle range holding the time gives the angle; outside all of them the sun turns
    /// evenly from -90 at 0h to 270 at 24h.
    /// </summary>
    public float GetSundAngle(float time)
    {
        for (int i = 0; i < sunAngleRanges.Count; i++)
        {
            if (sunAngleRanges[i].IsInTimeRange(time))
            {
                return sunAngleRanges[i].GetAngle(time);
            }
        }
        return Mathf.Lerp(-90, 270, time / 24);
    }

    public void ApplyDataToCurrentScene(float time, Light sun)
    {
        sun.color = sunColor.GetColor(time);
        sun.intensity = sunIntensity.Evaluate(time);
        sun.shadowStrength = shadowStrength.Evaluate(time);

        RenderSettings.ambientSkyColor = ambientSkyColor.GetColor(time);

        SkyBoxData sky = GetSkyBox(time);
        if (sky != null)
        {
            RenderSettings.skybox = sky.skyBoxMaterial;
        }
        if (RenderSettings.skybox != null)
        {
            RenderSettings.skybox.SetColor("_Tint", GetSkyBoxColor(time));
            RenderSettings.skybox.SetFloat("_Exposure", GetSkyBoxExposure(time));
        }
    }

    /// <summary>
    /// Of the sky boxes whose range holds the time, the one keyed nearest to it.
    /// </summary>
    SkyBoxData GetSkyBox(float time)
    {
        SkyBoxData result = null;
        for (int i = 0; i < skyBoxs.Count; i++)
        {
            if (skyBoxs[i].InTimeRange(time) && (result == null || Mathf.Abs(skyBoxs[i].timeRange.y - time) < Mathf.Abs(result.timeRange.y - time)))
            {
                result = skyBoxs[i];
            }
        }
        return result;
    }

    public Color GetWaterColor(float time)
    {
        return waterColor.GetColor(time);
    }

    public Color GetSkyBoxColor(float time)
    {
        return skyBoxColor.GetColor(time);
    }

    public float GetSkyBoxExposure(float time)
    {
        return skyBoxExposure.Evaluate(time);
    }

    /// <summary>
    /// Keys every curve at the time with the given look; a key already at that time is replaced,
    /// and so is a sky box keyed there.
    /// </summary>
    public void SetData(float time, Light sun, Material skyBox, Color skyBoxTint, float exposure, Color ambientColor, Color water)
    {
        sunColor.AddColor(sun.color, time);
        AnimationCurveAddKey(ref sunIntensity, time, sun.intensity);
        AnimationCurveAddKey(ref shadowStrength, time, sun.shadowStrength);

        skyBoxs.RemoveAll(x => x.timeRange.y == time);
        if (skyBox != null)
        {
            skyBoxs.Add(new SkyBoxData(skyBox, time));
        }
        skyBoxColor.AddColor(skyBoxTint, time);
        AnimationCurveAddKey(ref skyBoxExposure, time, exposure);

        ambientSkyColor.AddColor(ambientColor, time);
        waterColor.AddColor(water, time);
    }

    public void DeleteData(float time)
    {
        sunColor.DeleteColor(time);
        AnimationCurveDeleteKey(ref sunIntensity, time);
        AnimationCurveDeleteKey(ref shadowStrength, time);
        skyBoxs.RemoveAll(x => x.timeRange.y == time);
        skyBoxColor.DeleteColor(time);
        AnimationCurveDeleteKey(ref skyBoxExposure, time);
        ambientSkyColor.DeleteColor(time);
        waterColor.DeleteColor(time);
    }

    public void ClearData()
    {
        sunColor.Clear();
        sunIntensity = new AnimationCurve();
        shadowStrength = new AnimationCurve();
        skyBoxs.Clear();
        skyBoxColor.Clear();
        skyBoxExposure = new AnimationCurve();
        ambientSkyColor.Clear();
        waterColor.Clear();
    }

    public void ToggleSpecialWeatherEffect(bool flag)
    {
        if (specialWeatherEffect != null)
        {
            specialWeatherEffect.SetActive(flag);
        }
    }

    /// <summary>
    /// Wraps a time into the day, [0, 24): 25 gives 1 and -1 gives 23.
    /// </summary>
    public static float RepeatDayTime(float time)
    {
        return Mathf.Repeat(time, 24);
    }

    /// <summary>
    /// Adds a key, replacing the one already at that exact time.
    /// </summary>
    public static void AnimationCurveAddKey(ref AnimationCurve curve, float time, float value)
    {
        AnimationCurveDeleteKey(ref curve, time);
        curve.AddKey(time, value);
    }

    public static void AnimationCurveDeleteKey(ref AnimationCurve curve, float time)
    {
        Keyframe[] keys = curve.keys;
        for (int i = keys.Length - 1; i >= 0; i--)
        {
            if (keys[i].time == time)
            {
                curve.RemoveKey(i);
            }
        }
    }
}
