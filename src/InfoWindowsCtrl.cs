using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A message window: OK sends okMethod to the target (and posts the notification given to the long
/// form); a notice with onlyOk hides the cancel button, which only closes it.
/// </summary>
public class InfoWindowsCtrl : MonoBehaviour
{
    static InfoWindowsCtrl instance;

    public GameObject window;
    public Text infoText;
    public GameObject cancelButton;

    GameObject target;
    string okMethod, notification;

    void Awake()
    {
        instance = this;
    }

    public static void AddInfo(GameObject target, string message, string okMethod)
    {
        AddInfo(target, message, okMethod, false, "");
    }

    public static void AddInfo(GameObject target, string message, string okMethod, bool onlyOk, string notification)
    {
        instance.target = target;
        instance.okMethod = okMethod;
        instance.notification = notification;
        instance.infoText.text = message;
        instance.cancelButton.SetActive(!onlyOk);
        instance.window.SetActive(true);
    }

    public void OnOk()
    {
        window.SetActive(false);
        if (okMethod != "")
            target.SendMessage(okMethod, SendMessageOptions.DontRequireReceiver);
        if (notification != "")
            NotificationCenter.DefaultCenter.PostNotification(this, notification);
    }

    public void OnCancel()
    {
        window.SetActive(false);
    }
}
