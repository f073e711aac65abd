using System;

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
        float result = Mathf.Lerp(angleLimit.x, angleLimit.y, (nowTime - timeRange.x) / (timeRange.y - timeRange.x));
        return result;
    }


}
