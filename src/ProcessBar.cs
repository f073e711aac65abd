/*
 * Drives a progress display from a value between 0 and 1. The current progress moves toward a
 * target each frame and is mapped onto whichever visuals are assigned: image fill, position,
 * rotation, scale, canvas-group alpha and color. Fill rounds and sets the target, then refreshes
 * at once. Update keeps stepping toward the target using unscaled time, so the bar still animates
 * when timeScale is zero. Static Fill overloads apply one value to a single bar, an array or a
 * list.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ProcessBar:MonoBehaviour
{
    public bool useLerp = false;
    [SerializeField, Range(0, 1)]
    private float targetProcess = 1;
    /// <summary>
    /// A negative value means nothing has been shown yet, so FreshProcess jumps straight to the
    /// target instead of tweening toward it.
    /// </summary>
    [SerializeField]
    private float currentProces = -1f;
    /// <summary>
    /// Rate per second. With MoveTowards at 60 fps one step is about 1.67, more than the whole 0 to
    /// 1 range, so the default reaches the target in one frame.
    /// </summary>
    public float tweenMoveSpeed = 100;
    public bool withoutTween = false;
    /// <summary>
    /// Step size used to round the targets passed to Fill.
    /// </summary>
    public float unit = 0.001f;
    /// <summary>
    /// 对应 进度条变化
    /// </summary>
    public UnityEngine.UI.Image slotImage; //槽里面的bar
    /// <summary>
    /// 初始与最后值 是image Fill acount
    /// </summary>
    public Vector2 fillAcountRange = new Vector2(0, 1);
    #region 位置变化
    /// <summary>
    /// 指示器
    /// </summary>
    public Transform positionIndicator; //滑块的位置
    public Vector3 startPosition;
    public Vector3 endPosition;
    #endregion

    #region 角度变化
    /// <summary>
    /// 指示器
    /// </summary>
    public Transform rotationIndicator;
    public Vector3 startEuler;
    public Vector3 endEuler;
    #endregion

    #region scale

    /// <summary>
    /// scale 变化
    /// </summary>
    public Transform scaleIndicator;
    public Vector3 startScale;
    public Vector3 endScale;

    #endregion

    #region 颜色变化
    /// <summary>
    /// 指示器
    /// </summary>
    public UnityEngine.UI.Image colorIndication;
    public Color startColor;
    public Color endColor;

    #endregion
    #region 透明度变化

    public CanvasGroup canvasGroupAlphaIndication;

    public Vector2 alphaValues = new Vector2(0, 1);
    #endregion

    public void Fill(float value)
    {
        if (unit <= 0)
        {
            unit = 0.001f;
        }
        // Rounds to the nearest multiple of unit: with unit 0.001, 0.12345 becomes 123 × 0.001 =
        // 0.123. The Range attribute limits only the inspector, so inputs outside 0 to 1 are kept.
        this.targetProcess = unit * Mathf.RoundToInt(value / unit);
        FreshProcess();
    }

    public void Update()
    {
        // With tweening on, this runs every frame even once the target is reached; with
        // withoutTween set, it runs only when the values differ.
        if (!withoutTween || currentProces != targetProcess)
        {
            FreshProcess();
        }
    }
    public void FreshProcess()
    {
        // Snaps instead of tweening on the first show, when tweening is off, and outside play
        // mode.
        if (currentProces < 0 ||
            withoutTween ||
            !Application.isPlaying
            )
        {
            currentProces = targetProcess;
        }
        else if (useLerp)
        {
            // Lerp clamps its factor to 1, so a large speed times the frame time also snaps to the
            // target.
            currentProces = Mathf.Lerp(currentProces, targetProcess, tweenMoveSpeed * Time.unscaledDeltaTime);
        }
        else
        {
            currentProces = Mathf.MoveTowards(currentProces, targetProcess, tweenMoveSpeed * Time.unscaledDeltaTime);
        }
        ShowProcess(currentProces);
    }
    /// <summary>
    /// Each visual is updated only when its reference is assigned. All the Lerp calls clamp value
    /// to the 0 to 1 range, so progress outside it pins every visual at its start or end.
    /// </summary>
    public void ShowProcess(float value)
    {
        if (slotImage != null)
        {
            // Maps progress into fillAcountRange: with a range of (0.2, 0.8), a value of 0.25
            // gives 0.2 + 0.6 × 0.25 = 0.35.
            slotImage.fillAmount = Mathf.Lerp(fillAcountRange.x, fillAcountRange.y, value);
        }

        if (positionIndicator != null)
        {
            positionIndicator.localPosition = Vector3.Lerp(startPosition, endPosition, value);
        }

        if (rotationIndicator != null)
        {
            // Euler angles are interpolated one component at a time, so going from 350 to 10
            // sweeps back through 180 rather than turning 20 degrees.
            rotationIndicator.localEulerAngles = Vector3.Lerp(startEuler, endEuler, value);
        }
        
        if (scaleIndicator!=null)
        {
            scaleIndicator.localScale = Vector3.Lerp(startScale, endScale, value);
        }

        if (canvasGroupAlphaIndication != null)
        {
            canvasGroupAlphaIndication.alpha = Mathf.Lerp(alphaValues.x, alphaValues.y, value);
        }

        if (colorIndication != null)
        {
            colorIndication.color = Color.Lerp(startColor
            , endColor, value);
        }
    }

    #region
    public static void Fill(ProcessBar item, float value)
    {
        if (item == null)
        {
            return;
        }

        item.Fill(value);
    }

    /// <summary>
    /// Null entries are skipped by the single-item overload.
    /// </summary>
    public static void Fill(ProcessBar[] list, float value)
    {
        if (list == null || list.Length == 0)
        {
            return;
        }

        for (int i = 0; i < list.Length; i++)
        {
            Fill(list[i], value);
        }
    }

    public static void Fill(List<ProcessBar> list, float value)
    {
        if (list == null || list.Count == 0)
        {
            return;
        }
        // Copies the list to an array and reuses the array overload.
        Fill(list.ToArray(), value);
    }
    #endregion

}
