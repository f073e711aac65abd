/*
 * Gathers references to a truck's dashboard UI in one place. These are two-state buttons for
 * double flash, left and right turn, wiper, car light, audio and engine, plus a trumpet button and
 * a gear-shift axis. There are also needle transforms for the speed, rpm and water gauges, and
 * text fields for speed and direction. It declares no methods, so its fields only carry
 * references.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using CnControls;
using UnityEngine.UI;

public class TruckUi : MonoBehaviour
{
    #region 公有函数

    /// <summary>
    /// The addition lists below hold extra buttons for the same functions; TwoStateButton's static
    /// list methods skip their null entries.
    /// </summary>
    public TwoStateButton twoFlashButton;

    public TwoStateButton leftFlashButton;

    public TwoStateButton rightFlashButton;

    public TwoStateButton wiperButton;

    public TwoStateButton carLightButton;

    public TwoStateButton audioButton;
    public Text audioMusicText;

    /// <summary>
    /// trumpetButton is a plain Button rather than a TwoStateButton, so it has no sprite states
    /// here.
    /// </summary>
    public Button trumpetButton;

    public TwoStateButton engineButton;
    /// <summary>
    /// 大灯的引用，可能有2个
    /// </summary>
    public List<TwoStateButton> additionTwoFlashButton = new List<TwoStateButton>();

    /// <summary>
    /// 左转的引用，可能有2个
    /// </summary>
    public List<TwoStateButton> additionLeftFlashButton = new List<TwoStateButton>();

    /// <summary>
    /// 右转的引用，可能有2个
    /// </summary>
    public List<TwoStateButton> additionRightFlashButton = new List<TwoStateButton>();

    /// <summary>
    /// 雨刷的引用，可能有2个
    /// </summary>
    public List<TwoStateButton> additionWiperButton = new List<TwoStateButton>();

    /// <summary>
    /// 车灯的引用，用时候可能有2个
    /// </summary>
    public List<TwoStateButton> additionCarLightButton = new List<TwoStateButton>();

    /// <summary>
    /// 换挡的指针
    /// </summary>
    public DpadAxis carRunDir;

    /// <summary>
    /// 车速表指针
    /// </summary>
    public Transform speedArrow;

    /// <summary>
    /// 转速表的指针
    /// </summary>
    public Transform rpmArrow;

    /// <summary>
    /// 水温表的指针
    /// </summary>
    public Transform waterArrow;

    /// <summary>
    /// 速度文本（开发过程中方便知道速度）
    /// </summary>
    public Text speedText;

    public Text dirText;

    #endregion
}
