using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A UI panel tweened in (scale one) and out (scale zero), known by its name; every panel of a
/// name moves together. The tween runs in unscaled time, so it also plays while the game is paused.
/// </summary>
public class UITween : MonoBehaviour
{
    static List<UITween> all = new List<UITween>();

    public float duration = 0.3f;

    float scale = 1, goal = 1;

    void Awake()
    {
        scale = goal = transform.localScale.x;
        all.Add(this);
    }

    void Update()
    {
        if (scale == goal)
            return;
        scale = Mathf.MoveTowards(scale, goal, Time.unscaledDeltaTime / duration);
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
            if (all[i].name == tweenName)
                all[i].Set(target, atOnce);
        }
    }

    public static void ShowTween(string tweenName) { ForName(tweenName, 1, false); }
    public static void HideTween(string tweenName) { ForName(tweenName, 0, false); }
    public static void SetTweenTarget(string tweenName) { ForName(tweenName, 1, true); }
    public static void SetTweenHide(string tweenName) { ForName(tweenName, 0, true); }

    public void SetUIHideByName() { SetTweenHide(name); }
    public void ShowAllThisName() { ShowTween(name); }
    public void HideAllThisName() { HideTween(name); }
}
