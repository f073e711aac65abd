using UnityEngine;

/// <summary>
/// The car's mission state, kept in PlayerPrefs so it outlives a restart: whether a mission is
/// taken, whether its trailer is hooked on, and whether the last save was made at a rest stop
/// (SavePoint), where mission mode then starts the car.
/// </summary>
public class CarInfo
{
	static CarInfo single;

	public static CarInfo GetSingle()
	{
		if (single == null)
		{
			single = new CarInfo();
		}
		return single;
	}

	public bool IsHaveMission
	{
		get { return GetFlag("IsHaveMission"); }
		set { SetFlag("IsHaveMission", value); }
	}

	public bool IsHaveLoader
	{
		get { return GetFlag("IsHaveLoader"); }
		set { SetFlag("IsHaveLoader", value); }
	}

	public bool PreIsSave
	{
		get { return GetFlag("PreIsSave"); }
		set { SetFlag("PreIsSave", value); }
	}

	static bool GetFlag(string key)
	{
		return PlayerPrefs.GetInt("CarInfo_" + key, 0) == 1;
	}

	static void SetFlag(string key, bool value)
	{
		PlayerPrefs.SetInt("CarInfo_" + key, value ? 1 : 0);
	}
}
