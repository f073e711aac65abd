using UnityEngine;

public class LoadLevel : MonoBehaviour {

    public string _sceneName;
	// Use this for initialization
	void Start () {
        // Adds the named scene on top of the current one as soon as this object starts.
        Application.LoadLevelAdditive(_sceneName);
	}
}
