/*
 * Mission step for parking in a marked area: starting it shows the area and adds navigation to
 * this node. When the area's center sensor first reports a hit, AutoStopCar freezes the car and
 * tweens it over 1.5 s onto endPosition. When the area reports succeed, MissionComplete hides the
 * area, returns control and physics and starts the next nodes.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Park car node.
/// </summary>
public class ParkCarNode : MissionNode {
	public ParkArea parckAre;
	public GameObject endPosition;
	bool doonce = false;

	public override void MissionInit () {
		base.MissionInit ();

		parckAre.gameObject.SetActive (false);
	}

	public override void MissionStart () {
		base.MissionStart ();
		CarParkGameRule.single.Addnavigation(gameObject);
		parckAre.gameObject.SetActive (true);
	}

	void Update()
	{
		if(isActive){
			if(parckAre.succeed)
			{
				MissionComplete();
			}
			if(doonce)return;
			if(parckAre.center.hitCount>0)
			{
				doonce = true;
				AutoStopCar();
			}
		}
	}

	public void AutoStopCar()
	{
		GameObject car = CarParkGameRule.single.userCar.gameObject;
		Rigidbody userCarRigidbody = CarParkGameRule.single.userCarRigidbody;
		CarParkGameRule.single.userCar.canControl = false;

		userCarRigidbody.velocity = Vector3.zero;
		userCarRigidbody.isKinematic = true;
		car.transform.DOMove(new Vector3(endPosition.transform.position.x, car.transform.position.y, endPosition.transform.position.z), 1.5f, false);

		// More than 90° between the facings means the car entered the spot backwards, so it turns
		// to endPosition's yaw plus 180 instead of spinning around.
		if(Vector3.Angle(car.transform.forward,endPosition.transform.forward)>90)
		{
			car.transform.DORotate(new Vector3(endPosition.transform.eulerAngles.x,180+endPosition.transform.eulerAngles.y,endPosition.transform.eulerAngles.z),1.5f);
		}else{
			car.transform.DORotate(endPosition.transform.eulerAngles,1.5f);
		}
	}

	public override void MissionComplete ()
	{
		parckAre.gameObject.SetActive(false);

		CarParkGameRule.single.userCar.canControl = true;
		CarParkGameRule.single.userCarRigidbody.isKinematic = false;

		base.MissionComplete ();
		StartNextNodes ();
	}
}
