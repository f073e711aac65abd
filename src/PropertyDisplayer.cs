/*
 * Shows a property as up to three values (current, target and maximum), each with an optional Text
 * and ProcessBar. Each value is divided by fullValue to get the fill of its bar. It is written to
 * the text as headerStr, then the value formatted with valueStringForamt, then trailStr. The Fill
 * overloads build on each other: the three-value form calls the two-value form, which calls the
 * one-value form. Static overloads apply the same values, or the same fullValue, to every
 * displayer in a list or array.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;



public class PropertyDisplayer : MonoBehaviour
{
    public Text maxInfoText;
    public ProcessBar max;

    public Text targetInfoText;
    public ProcessBar target;

    public Text currentInfoText;
    public ProcessBar current;

    /// <summary>
    /// Divisor for bar fills: with fullValue 200, a current value of 50 fills its bar to 0.25. A
    /// fullValue of 0 makes the float division give infinity or NaN.
    /// </summary>
    public float fullValue = 1;

    [SerializeField]
    string _trailStr;
    public string trailStr
    {
        get
        {
            // A {0} placeholder in the trail is replaced by fullValue in the same format, so with
            // trail " / {0}", format D1 and fullValue 200, a value of 50 reads "50 / 200".
            if (_trailStr.Contains("{0}"))
                return string.Format(_trailStr, ValueToStringWithFormatCheck(this.fullValue, this.valueStringForamt));
            return _trailStr;

        }
        set
        {
            _trailStr = value;
        }
    }

    public string headerStr = string.Empty;
    public string valueStringForamt = "D1";

    /// <summary>
    /// Only the current text and bar change; target and max keep their last values.
    /// </summary>
    public void Fill(float currentValue)
    {
        FillInfoValue(currentInfoText, currentValue);
        Fill(current, currentValue / fullValue);
    }

    public void Fill(float currentValue, float targetValue)
    {
        Fill(currentValue);
        FillInfoValue(targetInfoText, targetValue);
        Fill(target, targetValue / fullValue);
    }

    public void Fill(float currentValue, float targetValue, float maxValue)
    {
        Fill(currentValue, targetValue);

        Fill(max, (maxValue / fullValue));
        FillInfoValue(maxInfoText, maxValue);
    }

    public void FillInfoValue(Text text, float value)
    {
        if (text != null)
        {
            text.text = this.headerStr + ValueToStringWithFormatCheck(value, valueStringForamt) + this.trailStr;
        }
    }
    /// <summary>
    /// Integer formats such as D1 are not valid for floats, so the value is first truncated to an
    /// int: 3.7 gives "3" and -2.5 gives "-2". Other formats apply to the float itself, so 3.14
    /// with F1 gives 3.1. An empty format falls back to the default ToString.
    /// </summary>
    public static string ValueToStringWithFormatCheck(float value, string valueFormat)
    {
        string str = string.Empty;
        if (!string.IsNullOrEmpty(valueFormat))
        {
            if (RequireIntFormat(valueFormat))
            {
                str = ((int)value).ToString(valueFormat);
            }
            else
            {
                str = value.ToString(valueFormat);
            }
        }
        else
        {
            str = value.ToString();
        }
        return str;
    }

    /// <summary>
    /// A D or d anywhere in the string counts, so any custom format containing that letter is also
    /// treated as an integer format.
    /// </summary>
    public static bool RequireIntFormat(string valueFormat)
    {
        return valueFormat.Contains("D") || valueFormat.Contains("d");
    }

    /// <summary>
    /// Skips bars that are not assigned.
    /// </summary>
    void Fill(ProcessBar bar, float value)
    {
        if (bar != null)
        {
            bar.Fill(value);
        }
    }

    /// <summary>
    /// Sets the same divisor on every displayer; it takes effect on the next Fill, not on values
    /// already shown.
    /// </summary>
    public static void SetFullValue(List<PropertyDisplayer> displayer, float fullValue)
    {
        if (displayer == null || displayer.Count == 0)
        {
            return;
        }
        SetFullValue(displayer.ToArray(), fullValue);
    }

    public static void SetFullValue(PropertyDisplayer[] displayer, float fullValue)
    {
        if (displayer == null || displayer.Length == 0)
        {
            return;
        }
        for (int i = 0; i < displayer.Length; i++)
        {
            displayer[i].fullValue = fullValue;
        }
    }






    #region currentvalue

    /// <summary>
    /// The List overloads in these regions copy to an array and delegate to the matching array
    /// overload.
    /// </summary>
    public static void Fill(List<PropertyDisplayer> displayer, float currentValue)
    {
        if (displayer == null || displayer.Count == 0)
        {
            return;
        }
        Fill(displayer.ToArray(), currentValue);
    }

    public static void Fill(PropertyDisplayer[] displayer, float currentValue)
    {
        if (displayer == null || displayer.Length == 0)
        {
            return;
        }
        for (int i = 0; i < displayer.Length; i++)
        {
            displayer[i].Fill(currentValue);
        }
    }
    #endregion

    #region currentvalue targetvalue
    public static void Fill(List<PropertyDisplayer> displayer, float currentValue, float targetValue)
    {
        if (displayer == null || displayer.Count == 0)
        {
            return;
        }
        Fill(displayer.ToArray(), currentValue, targetValue);
    }

    public static void Fill(PropertyDisplayer[] displayer, float currentValue, float targetValue)
    {
        if (displayer == null || displayer.Length == 0)
        {
            return;
        }
        for (int i = 0; i < displayer.Length; i++)
        {
            displayer[i].Fill(currentValue, targetValue);
        }
    }
    #endregion

    #region currentvalue targetvalue maxvalue
    public static void Fill(List<PropertyDisplayer> displayer, float currentValue, float targetValue, float maxValue)
    {
        if (displayer == null || displayer.Count == 0)
        {
            return;
        }
        Fill(displayer.ToArray(), currentValue, targetValue, maxValue);
    }

    public static void Fill(PropertyDisplayer[] displayer, float currentValue, float targetValue, float maxValue)
    {
        if (displayer == null || displayer.Length == 0)
        {
            return;
        }
        for (int i = 0; i < displayer.Length; i++)
        {
            displayer[i].Fill(currentValue, targetValue, maxValue);
        }
    }
    #endregion
}
