using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A tab button with a normal and a chosen look (icons in that order).
/// </summary>
public class ThreeStateButton : MonoBehaviour
{
    public const int Normal = 0, Choosed = 1;

    public Sprite[] icons = new Sprite[2];
    public int state = Normal;

    public bool IsChoosed
    {
        get { return state == Choosed; }
    }

    public void ChangeTo(int newState)
    {
        state = newState;
        Image image = GetComponent<Image>();
        if (image != null)
            image.sprite = icons[newState];
    }
}
