using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A UI panel tweened in (scale one) and out (scale zero), known by its name; every panel of a
/// name moves together. The tween runs in unscaled time, so it also plays while the game is paused.
/// </summary>
public class UITween : MonoBehaviour
{
    static List<UITween> all = new List<UITween>();

    // Empty takes the object's name.
    public string tweenName;
    public float duration = 0.3f;

    float scale = 1, goal = 1;

    void Awake()
    {
        if (string.IsNullOrEmpty(tweenName))
            tweenName = name;
        scale = goal = transform.localScale.x;
        all.Add(this);
    }

    void OnDestroy()
    {
        all.Remove(this);
    }

    void Update()
    {
        if (scale == goal)
            return;
        scale = duration > 0 ? Mathf.MoveTowards(scale, goal, Time.unscaledDeltaTime / duration) : goal;
        transform.localScale = Vector3.one * scale;
    }

    void Set(float target, bool atOnce)
    {
        goal = target;
        if (atOnce)
        {
            scale = target;
            transform.localScale = Vector3.one * scale;
        }
    }

    static void ForName(string tweenName, float target, bool atOnce)
    {
        all.RemoveAll(t => t == null);
        for (int i = 0; i < all.Count; i++)
        {
            if (all[i].tweenName == tweenName)
                all[i].Set(target, atOnce);
        }
    }

    public static void ShowTween(string tweenName) { ForName(tweenName, 1, false); }
    public static void HideTween(string tweenName) { ForName(tweenName, 0, false); }
    public static void SetTweenTarget(string tweenName) { ForName(tweenName, 1, true); }
    public static void SetTweenHide(string tweenName) { ForName(tweenName, 0, true); }

    public void SetUIHideByName() { SetTweenHide(tweenName); }
    public void ShowAllThisName() { ShowTween(tweenName); }
    public void HideAllThisName() { HideTween(tweenName); }
}
