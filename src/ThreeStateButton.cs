using UnityEngine;

/// <summary>
/// A tab button with a normal and a chosen look (icons in that order).
/// </summary>
public class ThreeStateButton : TwoStateButton
{
    public const int Normal = 0, Choosed = 1;

    public int state = Normal;

    public bool IsChoosed
    {
        get { return state == Choosed; }
    }

    public new void ChangeTo(int newState)
    {
        state = newState;
        base.ChangeTo(newState);
    }
}
