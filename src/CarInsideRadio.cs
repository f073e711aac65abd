using UnityEngine;
using DG.Tweening;

/// <summary>
/// Animates the radio level bars in place.
/// </summary>
public class CarInsideRadio : MonoBehaviour {

    /// <summary>
    /// 跳动的柱子
    /// </summary>
    public RectTransform[] bars;

    [ContextMenu("Play")]
    public void StartPlay()
    {
        for (int i = 0; i < bars.Length; i++)
        {
            // Each bar restarts from a random low height so the bars do not move in step; a loop
            // still running from an earlier call is killed first.
            bars[i].DOKill();
            bars[i].sizeDelta = new Vector2(15, Random.Range(0, 30));
            // Random heights and durations per bar; the tween loops forever, up and down, until
            // StopPlay kills it.
            bars[i].DOSizeDelta(new Vector2(15, Random.Range(50, 113)), Random.Range(.3f, .5f)).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);
        }
    }

    [ContextMenu("Stop")]
    public void StopPlay()
    {
        for (int i = 0; i < bars.Length; i++)
        {
            // The running loop is killed first, otherwise it would fight the shrink tween.
            bars[i].DOKill();
            bars[i].DOSizeDelta(new Vector2(15, 0), .5f);
        }
    }
}
