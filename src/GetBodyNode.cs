/*
 * Mission step for driving into a park area to pick up a body. When the area's center sensor first
 * counts a hit, AutoStopCar takes control away and tweens the kinematic car to endPosition1, then
 * on to endPosition2. When the area reports succeed, MissionComplete restores control and physics,
 * switches to Camera3 and plays the connect sound. In career mode it then chains to the next
 * nodes; in mission mode it saves car and trailer positions, shows the stop point and navigates to
 * it.
 */
using UnityEngine;
using DG.Tweening;
using DarkTonic.MasterAudio;

/// <summary>
/// Park car node.
/// </summary>
public class GetBodyNode : MissionNode {
	public ParkArea parkAre;
	//自动泊车结束位置
	public GameObject endPosition1;
	public GameObject endPosition2;
	bool doonce = false;


	/// <summary>
	/// In mission mode the node is marked active here, without MissionStart, so Update begins
	/// polling right away.
	/// </summary>
	public void Start ()
	{
		//如果正常关卡显示泊车区域
		if(ModeInfo.GetSington().IsInMissionMode()){
			parkAre.gameObject.SetActive(true);
			isActive = true;
		}
	}

	public override void MissionInit () {
		base.MissionInit ();

		//隐藏绿色的泊车区域
		parkAre.gameObject.SetActive(false);
	}

	public override void MissionStart () {
		base.MissionStart ();

		if(ModeInfo.GetSington().IsInCareerMode()){
			CarParkGameRule.single.Addnavigation(gameObject);
		}

		//显示绿色的泊车区域
		parkAre.gameObject.SetActive(true);
	}

	void Update()
	{
		if(isActive){
			if(parkAre.succeed)
			{
				parkAre.gameObject.SetActive(false);
				MissionComplete();
			}
			// doonce lets the auto-stop fire only once, while succeed is still checked every
			// frame.
			if(doonce)return;
			if(parkAre.center.hitCount>0)
			{
				doonce = true;
				AutoStopCar();
			}
		}
	}

	public void AutoStopCar()
	{
		GameObject car = CarParkGameRule.single.userCar.gameObject;
		CarParkGameRule.single.userCar.canControl = false;

		car.GetComponent<Rigidbody>().velocity = Vector3.zero;
		car.GetComponent<Rigidbody>().isKinematic = true;
		// The tweens keep the car's current height and move only in x and z; the second leg starts
		// when the first one ends.
		car.transform.DOMove(new Vector3(endPosition1.transform.position.x, car.transform.position.y, endPosition1.transform.position.z), 1.2f, false).OnComplete(
			delegate()
			{
				car.transform.DOMove(new Vector3(endPosition2.transform.position.x, car.transform.position.y, endPosition2.transform.position.z), 0.5f, false);
			});
		car.transform.DORotate(endPosition1.transform.eulerAngles,1.2f);
	}

	public override void MissionComplete ()
	{
		
		CarParkGameRule.single.userCar.canControl = true;
		CarParkGameRule.single.userCar.gameObject.GetComponent<Rigidbody>().isKinematic = false;

		CarParkGameRule.single.cameraList[0] = "Camera3";
		if(gameObject.GetComponent<OverrideLanvozaCamera>()!=null && CarParkGameRule.single.followCamera!=null){
			gameObject.GetComponent<OverrideLanvozaCamera>().OverrideTargetData(CarParkGameRule.single.followCamera);
		}
		CarParkGameRule.single.nowCameraIndex = 0;

		CarParkGameRule.single.CarChangeToNormal();
		
		FindObjectOfType<CarParkGameRule>().followCamera.ChangeCameraByName("Camera3",true);

		MasterAudio.PlaySound ("BodyConnect");
		if(ModeInfo.GetSington().IsInCareerMode()){
			base.MissionComplete();
			StartNextNodes ();
		}
		if(ModeInfo.GetSington().IsInMissionMode()){
			CarInfo.GetSingle().IsHaveLoader=true;
			isActive = false;
			MissionManager.single.SaveCarPosition();
			MissionManager.single.SaveTrailerPosition();
			MissionManager.single.stopPoint.SetActive(true);
			CarInfo.GetSingle().PreIsSave=false;
			OilAdder.GetSington().ResetOilInfo();
			CarParkGameRule.single.Addnavigation(MissionManager.single.stopPoint);
		}
	}
}
