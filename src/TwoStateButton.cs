/*
 * Swaps a UI Image's sprite between entries of icons, using index 0 for normal and 1 for selected.
 * It can also resize the Image to the sprite's native size. The static overloads apply the same
 * change to each non-null button in a list, keeping several copies of one control in step.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class TwoStateButton : MonoBehaviour {

    /// <summary>
    /// 按钮的名字，如果需要就加上吧！
    /// </summary>
    public string buttonName;

    public Sprite[] icons;

    private Image _Image;

    /// <summary>
    /// Fetches the Image on first use and caches it; later calls reuse the cached one unless it
    /// compares equal to null.
    /// </summary>
    public Image GetImage
    {
        get
        {
            if (_Image == null)
            {
                _Image = GetComponent<Image>();
            }
            return _Image;
        }
    }

    public bool isSetnativeSize = false;

    [ContextMenu("ChangeToNormal")]
    public void ChangeToNormal()
    {
        GetImage.sprite = icons[0];
        if (isSetnativeSize)
        {
            GetImage.SetNativeSize();
        }
    }

    [ContextMenu("ChangeToSelect")]
    public void ChangeToSelect()
    {
        GetImage.sprite = icons[1];
        if (isSetnativeSize)
        {
            GetImage.SetNativeSize();
        }
    }

    /// <summary>
    /// id indexes icons directly, so ChangeTo(2) shows icons[2] when icons has a third sprite.
    /// </summary>
    public void ChangeTo(int id)
    {
        GetImage.sprite = icons[id];
        if (isSetnativeSize)
        {
            GetImage.SetNativeSize();
        }
    }

    /// <summary>
    /// Null entries are skipped; an empty list does nothing.
    /// </summary>
    static public void ChangeToNormal(List<TwoStateButton> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] != null)
            {
                list[i].ChangeToNormal();
            }
        }
    }

    static public void ChangeToSelect(List<TwoStateButton> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] != null)
            {
                list[i].ChangeToSelect();
            }
        }
    }

    static public void ChangeTo(List<TwoStateButton> list,int id)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] != null)
            {
                list[i].ChangeTo(id);
            }
        }
    }
}
