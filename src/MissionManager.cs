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
		single = this;
		if (stopPoint != null)
		{
			stopPoint.SetActive(false);
		}
		if (CarInfo.GetSingle().PreIsSave && PlayerPrefs.HasKey("MissionCar_x"))
		{
			Transform car = CarParkGameRule.single.userCar.transform;
			car.position = new Vector3(PlayerPrefs.GetFloat("MissionCar_x"), PlayerPrefs.GetFloat("MissionCar_y"), PlayerPrefs.GetFloat("MissionCar_z"));
			car.eulerAngles = new Vector3(0, PlayerPrefs.GetFloat("MissionCar_ry"), 0);
		}
		CarInfo.GetSingle().IsHaveLoader = false;
		GDEMissionItemData mission = null;
		if (CarInfo.GetSingle().IsHaveMission)
		{
			Main.Sington().GetGameDate().TryGetCustom(PlayerPrefs.GetString(missionKey, string.Empty), out mission);
		}
		if (mission != null)
		{
			StartMission(mission);
		}
		else
		{
			CarInfo.GetSingle().IsHaveMission = false;
		}
	}

	/// <summary>
	/// Takes the mission: places its trailer and stop and routes the car to the trailer.
	/// </summary>
	public void StartMission(GDEMissionItemData mission)
	{
		ClearMissionObjects();
		nowMission = mission;
		PlayerPrefs.SetString(missionKey, mission.Key);
		CarInfo.GetSingle().IsHaveMission = true;
		MissionPoint start = FindPoint(mission.StartPoint) ?? enterMissionPoint;
		MissionPoint target = FindPoint(mission.TargetPoint);
		trailerPoint = PlaceCopy(trailerTemplate, start != null ? start.savePosition : null);
		stopPoint = PlaceCopy(stopTemplate, target != null ? target.completePosition : null);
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
		GameObject copy = Instantiate(template);
		if (place != null)
		{
			copy.transform.position = place.transform.position;
			copy.transform.rotation = place.transform.rotation;
		}
		return copy;
	}

	void ClearMissionObjects()
	{
		if (trailerPoint != null)
		{
			Destroy(trailerPoint);
		}
		if (stopPoint != null)
		{
			Destroy(stopPoint);
		}
	}

	public void SaveCarPosition()
	{
		SavePose("MissionCar", CarParkGameRule.single.userCar.transform);
	}

	public void SaveTrailerPosition()
	{
		Rigidbody body = CarParkGameRule.single.userCarPartyBus.nowConnetBody;
		if (body != null)
		{
			SavePose("MissionTrailer", body.transform);
		}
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
		if (nowMission == null)
		{
			return;
		}
		Main.EarnMoney(nowMission.Reward);
		nowMission = null;
		PlayerPrefs.DeleteKey(missionKey);
		CarInfo.GetSingle().IsHaveMission = false;
		CarInfo.GetSingle().IsHaveLoader = false;
		CarParkGameRule.single.userCarPartyBus.nowConnetBody = null;
		ClearMissionObjects();
	}
}
