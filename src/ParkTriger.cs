using UnityEngine;

/// <summary>
/// Counts the car's "ParkCube" colliders inside this trigger; target is the last one that entered.
/// </summary>
public class ParkTriger : MonoBehaviour {
	public int hitCount;
	public Transform target;

	void OnTriggerEnter(Collider other){
		if(other.gameObject.name=="ParkCube"){
			hitCount++;
			target = other.transform;
		}
	}

	void OnTriggerExit(Collider other){
		if(other.gameObject.name=="ParkCube"){
			hitCount = Mathf.Max(0, hitCount-1);
			if(hitCount==0)
				target = null;
		}
	}

	// A hidden zone gets no exit (its target stays readable); shown again it starts empty, and
	// the physics engine reports what is inside anew.
	void OnEnable(){
		hitCount = 0;
		target = null;
	}
}
