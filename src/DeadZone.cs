/*
 * Draws its box as a coloured gizmo and calls CarParkGameRule.single.CarDead whenever an object
 * named ParkCube enters or leaves the trigger.
 */
using UnityEngine;

public class DeadZone : MonoBehaviour {
	public Color color;

	void OnDrawGizmos()
	{
		Gizmos.color = color;
		Gizmos.DrawCube(transform.position,transform.localScale);
	}

	void OnTriggerExit (Collider other) {
		if(other.gameObject.name=="ParkCube")
		{
			CarParkGameRule.single.CarDead();
		}
	}

	void OnTriggerEnter (Collider other){
		if(other.gameObject.name=="ParkCube")
		{
			CarParkGameRule.single.CarDead();
		}
	}
}
