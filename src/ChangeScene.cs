using UnityEngine;

/// <summary>
/// StartChange fades the screen out through FadeEffect and loads the scene at full black.
/// </summary>
public class ChangeScene : MonoBehaviour
{
    string sceneName;
    int calls;

    public static void StartChange(string scene)
    {
        GameObject changer = new GameObject("ChangeScene");
        DontDestroyOnLoad(changer);
        changer.AddComponent<ChangeScene>().sceneName = scene;
        FadeEffect.DoFade(FadeEffect.fadeEffect.needTime, changer, "DoChange");
    }

    /// <summary>
    /// Broadcast by the fade at full black (load) and when it has faded back in (done).
    /// </summary>
    void DoChange()
    {
        if (calls++ == 0)
            Application.LoadLevel(sceneName);
        else
            Destroy(gameObject);
    }
}
