using UnityEngine;

/// <summary>
/// The game clock in seconds, running with scaled time at speed game seconds per second. A wait
/// (a rest stop) stops it and resumes it moved on by the time the wait stood for.
/// </summary>
public class TimeSystem : wSingleton<TimeSystem>
{
	public double nowTime = 8 * 3600;
	public float speed = 60;
	public bool isStop;

	/// <summary>
	/// The scene's clock.
	/// </summary>
	public static TimeSystem GetSingle() { return Instance; }

	void Update()
	{
		if (!isStop)
		{
			nowTime += Time.deltaTime * speed;
		}
	}

	public void StopunrealTime()
	{
		isStop = true;
	}

	/// <summary>
	/// Resumes the clock, moved on by the unreal seconds that passed in the game during the wait.
	/// </summary>
	public void StartunrealTime(float unrealtime)
	{
		nowTime += unrealtime;
		isStop = false;
	}
}
