/*
 * Mission step that, 0.1 s after it starts, moves the car to this node's transform through
 * CarParkGameRule with 0.5 as the second argument, then completes.
 */
using UnityEngine;

public class SetCarPositionNode : MissionNode {
	public GameObject view;

	public override void MissionInit () {
		view.SetActive(false);
		base.MissionInit ();
	}
	
	public override void MissionStart () {
		base.MissionStart ();

		Invoke("SetCarPosition",0.1f);
	}

	void SetCarPosition()
	{
		CarParkGameRule.ChangeCarPosiiton(transform,0.5f);
		MissionComplete();
	}
	
	public override void MissionComplete ()
	{
		base.MissionComplete ();
		StartNextNodes ();
	}
}
