/*
 * Help screen that plays its show tween when enabled and sends its buttons to other scenes.
 */
using UnityEngine;

public class HelpCtrl : MonoBehaviour 
{
    void OnEnable()
    {
        UITween.ShowTween("Help");
    }

    public void OnBack()
    {
        ChangeScene.StartChange("Cover");
    }

    public void OnPlay()
    {
        ChangeScene.StartChange("SceneSelect");
    }
}
