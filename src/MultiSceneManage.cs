/*
 * Swaps scenes that are loaded additively, each identified by the SceneItem at its root. A load
 * request destroys the current SceneItem's object when its sceneName differs. It then starts an
 * additive load of the requested scene and records its name in nowSceneName. The manager is a
 * singleton that is created on first use and survives scene loads. SceneItem.Awake registers
 * itself as nowScene, so the tracked scene changes once the new scene's objects wake.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameDataEditor;
public class MultiSceneManage : MonoBehaviour {

    public List<GDESceneDataData> sceneDataDatas;
    /// <summary>
    /// Static, so it holds the last requested name across instances; it is set when a load starts,
    /// not when it finishes.
    /// </summary>
    public static string nowSceneName="scene1";
    private static MultiSceneManage single;
    SceneItem now_Scene;
    /// <summary>
    /// Searches the loaded objects for a SceneItem when none is cached; a destroyed item compares
    /// equal to null under Unity's overloaded operator, which also triggers a new search.
    /// </summary>
    public SceneItem nowScene
    { get
        {
            if (now_Scene == null)
            {
                now_Scene = FindObjectOfType<SceneItem>();
            }
            return now_Scene;
        }
      set { now_Scene = value; } }
    // Use this for initialization
    void Start () {
	}
    /// <summary>
    /// Returns null when the requested scene is already current, so callers waiting on the
    /// operation must check for null. With scene1 current, requesting scene1 loads nothing;
    /// requesting scene2 destroys scene1's root and starts loading scene2.
    /// </summary>
    public AsyncOperation LoadScene(string _sceneName="scene1")
    {
        AsyncOperation m_async = null;
        if (nowScene != null)
        {
            // Reads the field directly, since the property call above has just filled it.
            if (now_Scene.sceneName != _sceneName)
            {
                Destroy(now_Scene.gameObject);
                m_async = LoadOneScene(_sceneName);
            }
        }
        else
        {
            m_async = LoadOneScene(_sceneName);
        }
        return m_async;
    }
    public void LoadSceneWithoutAsync(string _sceneName = "scene1")
    {
        if (nowScene != null)
        {
            if (now_Scene.sceneName != _sceneName)
            {
                Destroy(now_Scene.gameObject);
                LoadOneSceneWithoutAsync(_sceneName);
            }
        }
        else
        {
            LoadOneSceneWithoutAsync(_sceneName);
        }
    }


    /// <summary>
    /// The assignment inside the if uses UnityEngine.Object's bool conversion, so it both caches
    /// and tests the search result. Returns true only when a different scene was found and
    /// destroyed; no load follows.
    /// </summary>
    public bool CheckDestroyScene(string _sceneName = "scene1")
    {
        if (now_Scene = FindObjectOfType<SceneItem>())
        {
            if (now_Scene.sceneName != _sceneName)
            {
                Destroy(now_Scene.gameObject);
                return true;
            }
            return false;
        }
        else
        {
            return false;
        }
    }
    AsyncOperation LoadOneScene(string _sceneName="scene1")
    {
        nowSceneName = _sceneName;
       return  Application.LoadLevelAdditiveAsync(_sceneName);
    }
    void LoadOneSceneWithoutAsync(string _sceneName = "scene1")
    {
        nowSceneName = _sceneName;
        Application.LoadLevelAdditive(_sceneName);
    }

    /// <summary>
    /// Creates the host only when none is cached; a MultiSceneManage placed in a scene is not
    /// picked up here.
    /// </summary>
    public static MultiSceneManage GetSingle()
    {
        if (single==null)
        {
            GameObject m_go = new GameObject();
            
            m_go.name = "MultiSceneManage";
            DontDestroyOnLoad(m_go);
            single= m_go.AddComponent<MultiSceneManage>(); 
        }
        return single;


    }

    /// <summary>
    /// Waits for the next fixed update before reading the target's children.
    /// </summary>
    public   IEnumerator DestroyObj(Transform _target)
    {
        List<GameObject> childen=new List<GameObject>();
        yield return new WaitForFixedUpdate();
        for (int i = 0; i < _target.childCount; i++)
        {

            childen.Add(_target.GetChild(i).gameObject);
        }
        
    
    }
}
