using UnityEngine;
using GameDataEditor;

/// <summary>
/// Mission mode (Level/MissionModel). A taken mission puts a copy of trailerTemplate (the trailer
/// with its GetBodyNode) at its start point's TrailPosition and a copy of stopTemplate (the
/// UnlockBodyNode) at its target point's CompletePosition, hidden until the trailer is hooked on;
/// delivering the trailer there pays the mission's Reward.
/// </summary>
public class MissionManager : MonoBehaviour
{
	public static MissionManager single;

	public MissionPoint enterMissionPoint;
	public GameObject trailerTemplate;
	public GameObject stopTemplate;
	public GameObject trailerPoint;
	public GameObject stopPoint;
	public GDEMissionItemData nowMission;

	const string missionKey = "MissionManager_Mission";

	void Awake()
	{
		single = this;
	}

	/// <summary>
	/// Starts the car at its last rest stop when the last save was made there, and takes up again
	/// the mission held when the game was left (its trailer back at the start point).
	/// </summary>
	public void StartMissionMode()
	{
		if (CarInfo.GetSingle().PreIsSave)
		{
			Transform car = CarParkGameRule.single.userCar.transform;
			car.position = new Vector3(PlayerPrefs.GetFloat("MissionCar_x"), PlayerPrefs.GetFloat("MissionCar_y"), PlayerPrefs.GetFloat("MissionCar_z"));
			car.eulerAngles = new Vector3(0, PlayerPrefs.GetFloat("MissionCar_ry"), 0);
		}
		CarInfo.GetSingle().IsHaveLoader = false;
		if (CarInfo.GetSingle().IsHaveMission)
		{
			GDEMissionItemData mission;
			Main.Sington().GetGameDate().TryGetCustom(PlayerPrefs.GetString(missionKey), out mission);
			StartMission(mission);
		}
	}

	/// <summary>
	/// Takes the mission: places its trailer and stop and routes the car to the trailer.
	/// </summary>
	public void StartMission(GDEMissionItemData mission)
	{
		nowMission = mission;
		PlayerPrefs.SetString(missionKey, mission.Key);
		CarInfo.GetSingle().IsHaveMission = true;
		trailerPoint = PlaceCopy(trailerTemplate, FindPoint(mission.StartPoint).savePosition);
		stopPoint = PlaceCopy(stopTemplate, FindPoint(mission.TargetPoint).completePosition);
		trailerPoint.SetActive(true);
		stopPoint.SetActive(false);
		CarParkGameRule.single.Addnavigation(trailerPoint);
	}

	static MissionPoint FindPoint(string pointName)
	{
		foreach (MissionPoint point in FindObjectsOfType<MissionPoint>())
		{
			if (point.pointName == pointName)
			{
				return point;
			}
		}
		return null;
	}

	static GameObject PlaceCopy(GameObject template, GameObject place)
	{
		return (GameObject)Instantiate(template, place.transform.position, place.transform.rotation);
	}

	public void SaveCarPosition()
	{
		SavePose("MissionCar", CarParkGameRule.single.userCar.transform);
	}

	public void SaveTrailerPosition()
	{
		SavePose("MissionTrailer", CarParkGameRule.single.userCarPartyBus.nowConnetBody.transform);
	}

	static void SavePose(string key, Transform target)
	{
		PlayerPrefs.SetFloat(key + "_x", target.position.x);
		PlayerPrefs.SetFloat(key + "_y", target.position.y);
		PlayerPrefs.SetFloat(key + "_z", target.position.z);
		PlayerPrefs.SetFloat(key + "_ry", target.eulerAngles.y);
	}

	/// <summary>
	/// Pays the taken mission's Reward, clears it and removes the delivered trailer.
	/// </summary>
	public void CompleteMission()
	{
		Main.EarnMoney(nowMission.Reward);
		nowMission = null;
		PlayerPrefs.DeleteKey(missionKey);
		CarInfo.GetSingle().IsHaveMission = false;
		CarInfo.GetSingle().IsHaveLoader = false;
		// The stop removes itself (UnlockBodyNode).
		Destroy(trailerPoint);
	}
}
