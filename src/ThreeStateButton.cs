using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A tab button with a normal, a chosen and a disabled look (icons in that order).
/// </summary>
public class ThreeStateButton : MonoBehaviour
{
    public const int Normal = 0, Choosed = 1, Disabled = 2;

    public Sprite[] icons = new Sprite[3];
    public int state = Normal;

    public bool IsChoosed
    {
        get { return state == Choosed; }
    }

    public void ChangeTo(int newState)
    {
        state = newState;
        Image image = GetComponent<Image>();
        if (image != null && icons != null && newState < icons.Length && icons[newState] != null)
            image.sprite = icons[newState];
    }
}
