using UnityEngine;
using System.Collections;

/// <summary>
/// LoadScene opens the loading scene; its Loading then loads the target scene after a short wait
/// (unscaled), with time back at normal speed.
/// </summary>
public class Loading : MonoBehaviour
{
    static string targetScene;
    public float minTime = 0.5f;

    public static void LoadScene(string target, string loadingScene)
    {
        targetScene = target;
        Application.LoadLevel(loadingScene);
    }

    void Start()
    {
        // The next scene runs at normal speed, also after a win or fail left the game stopped.
        TimeManager.scale = 1;
        // A loading scene opened on its own has nothing to load.
        if (!string.IsNullOrEmpty(targetScene))
            StartCoroutine(LoadTarget(targetScene));
        targetScene = null;
    }

    IEnumerator LoadTarget(string target)
    {
        for (float t = 0; t < minTime; t += Time.unscaledDeltaTime)
            yield return null;
        Application.LoadLevel(target);
    }
}
