/*
 * Component holding a public show flag, off by default.
 */
using UnityEngine;

public class MissionArrowTrigger : MonoBehaviour {
	public bool show = false;
	void OnTriggerEnter(Collider other){
	}
}
