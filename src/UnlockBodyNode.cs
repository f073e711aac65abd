/*
 * Acts as a mission step in which the player drives a vehicle into a park area so that the rigid
 * body joined to it can be released. Update polls the park area every frame. On its first center
 * hit, AutoStopCar takes control away and tweens the car onto endPosition. Once the area reports
 * success, MissionComplete restores control and cameras. The joint is then cleared, and the step
 * either starts its next nodes in career mode or reports completion and destroys itself in mission
 * mode.
 */
using DG.Tweening;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.UI;

public class UnlockBodyNode : MissionNode {

	public ParkArea parckAre;
	public GameObject endPosition;
	private bool doonce;
	// Use this for initialization
	public void Start () {
		// In mission mode the step is live from the start, without waiting for MissionStart.
		if (ModeInfo.GetSington().IsInMissionMode())
		{
			isActive = true;
			parckAre.gameObject.SetActive(true);		
		}
		
		
	}

	public override void MissionInit()
	{
		base.MissionInit();
		 // The park area stays hidden until MissionStart shows it.
		 parckAre.gameObject.SetActive(false);
	}

	public override void MissionStart()
	{
		base.MissionStart();
		if (ModeInfo.GetSington().IsInCareerMode())
		{
			CarParkGameRule.single.Addnavigation(this.gameObject);
		}
		parckAre.gameObject.SetActive(true);
	}

	void Update()
	{
		if (isActive)
		{
			if (parckAre.succeed)
			{
				MissionComplete();
				// The center's target may be a child collider, so its root object is used to find
				// the component.
				PartyBus partyBus = parckAre.center.target.transform.root.gameObject.GetComponent<PartyBus>();
				Rigidbody nowBody = partyBus.nowConnetBody;
				nowBody.GetComponent<CharacterJoint>().connectedBody = null;
				// Kinematic keeps the freed trailer body where it stopped; the bus no longer carries it.
				nowBody.isKinematic = true;
				partyBus.nowConnetBody = null;
			}

			// The doonce flag stops AutoStopCar from being triggered again on later frames.
			if (doonce)
			{
				return;
			}
			if (parckAre.center.hitCount > 0)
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
		// Zero velocity and kinematic mode keep physics from fighting the tweens.
		userCarRigidbody.velocity = Vector3.zero;
		userCarRigidbody.isKinematic = true;

		car.transform.DOMove(new Vector3(endPosition.transform.position.x, car.transform.position.y, endPosition.transform.position.z), 1.5f);
		// If the car faces more than 90 degrees away from endPosition, it is turned to the
		// reversed heading (yaw plus 180) rather than spun all the way round.
		if (Vector3.Angle(car.transform.forward, endPosition.transform.forward) > 90)
		{
			car.transform.DORotate(
			   new Vector3(endPosition.transform.eulerAngles.x, 180 + endPosition.transform.eulerAngles.y, endPosition.transform.eulerAngles.z), 1.5f);
		}
		else
		{
			car.transform.DORotate(endPosition.transform.eulerAngles, 1.5f);
		}
		
	}

	public override void MissionComplete()
	{
		MasterAudio.PlaySound("BodyConnect");
		CarParkGameRule.single.userCar.canControl = true;
		CarParkGameRule.single.userCar.gameObject.GetComponent<Rigidbody>().isKinematic = false;
		GameObject.FindObjectOfType<CarParkGameRule>().cameraList[0] = "Camera1";
		GameObject.FindObjectOfType<CarParkGameRule>().nowCameraIndex = 0;
		CarParkGameRule.single.CarChangeToNormal();
		GameObject.FindObjectOfType<CarParkGameRule>().followCamera.ChangeCameraByName("Camera1", true);
		GameObject.FindObjectOfType<CarParkGameRule>().followCamera.ChangeCameraByName("CarBack", true);

		parckAre.gameObject.SetActive(false);
		base.MissionComplete();
		if (ModeInfo.GetSington().IsInCareerMode())
		{
			
			StartNextNodes();
			
		}
		else if (ModeInfo.GetSington().IsInMissionMode())
		{
			
			// Completion is reported half a second later.
			DOVirtual.DelayedCall(0.5f, () =>
			{
				MissionManager.single.CompleteMission();
			});
			isActive = false;
			CarParkGameRule.single.ClearExtraPoint();
			GameObject.Destroy(this.gameObject);
		}
		
	}
}
