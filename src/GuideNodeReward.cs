using UnityEngine;

/// <summary>
/// Reward of a guide point: when the car's "ParkCube" enters the running point it pays once
/// through the mode's method on CarParkGameRule.
/// </summary>
public class GuideNodeReward : MonoBehaviour {
	public MiniPointInMap MiniPointInMap;
	bool rewarded;

	void OnTriggerEnter (Collider other) {
		// The node enables this component while it runs.
		if(!enabled || rewarded || other.gameObject.name!="ParkCube")
			return;
		rewarded = true;
		if(ModeInfo.GetSington().IsInCareerMode())
			CarParkGameRule.single.OnCareerModeEnter();
		else if(ModeInfo.GetSington().IsInFreeMode())
			CarParkGameRule.single.FreeModeEnterGuider();
		else if(ModeInfo.GetSington().IsInMissionMode())
			CarParkGameRule.single.MissionEnterGuider();
	}
}
