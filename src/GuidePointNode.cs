/*
 * Waypoint mission step: starting it shows the view, adds navigation to it and enables the
 * GuideNodeReward and its map marker. An object named ParkCube entering while the node is active
 * completes it, which hides them again and starts the next nodes.
 */
using UnityEngine;

public class GuidePointNode : MissionNode {
	
	public GameObject view;
	public override void MissionInit () {
		base.MissionInit ();
		view.SetActive(false);
		gameObject.GetComponent<GuideNodeReward>().enabled = false;
	}

	public override void MissionStart () {
		base.MissionStart ();
		view.SetActive(true);
		CarParkGameRule.single.Addnavigation(gameObject);
		gameObject.GetComponent<GuideNodeReward>().enabled = true;
		gameObject.GetComponent<GuideNodeReward>().MiniPointInMap.enabled = true;
	}
	
	public override void MissionComplete ()
	{
		view.SetActive(false);
		base.MissionComplete ();
		gameObject.GetComponent<GuideNodeReward>().MiniPointInMap.enabled = false;
		StartNextNodes ();
	}
	
	void OnTriggerEnter( Collider other )
	{
		if(isActive && other.gameObject.name=="ParkCube"){
			MissionComplete();
		}
	}
}
