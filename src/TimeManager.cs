using UnityEngine;

/// <summary>
/// The game's time scale: pauses (0), slow motion (0.5) and normal play (1) go through scale, and
/// Time.timeScale follows it.
/// </summary>
public class TimeManager
{
	public static float scale
	{
		get { return Time.timeScale; }
		set { Time.timeScale = value; }
	}
}
