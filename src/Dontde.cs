/*
 * Keeps its object across scene loads; an editor context menu action deletes every object named
 * Tree.
 */
using UnityEngine;

public class Dontde : MonoBehaviour {

	void Start () {
		DontDestroyOnLoad (gameObject);
	}
	[ContextMenu("fgfgd")]
	void DestroyAllTrees(){
		while(GameObject.Find("Tree")!=null){
			DestroyImmediate(GameObject.Find("Tree"));
		}
	}
}
