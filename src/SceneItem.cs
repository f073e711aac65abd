/*
 * Marks the root of a scene loaded additively. On Awake it registers itself with the
 * MultiSceneManage singleton as the current scene, and by default it survives later scene loads.
 */
using UnityEngine;

public class SceneItem : MonoBehaviour {

    public TrafficNavigation trafficNavitaion;
    public bool dontDestoy=true;
    public string sceneName = "scene1";
    void Awake()
    {
      
        MultiSceneManage.GetSingle().nowScene = this;
        
    }
	void Start () {
         if (dontDestoy)
            {
                 DontDestroyOnLoad(gameObject);
            }
    }
	
}
