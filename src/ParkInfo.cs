/*
 * Shows a progress bar that fills over real (unscaled) time while the game's own time scale is
 * held at 0, then restores that scale, restarts the unreal-time clock and destroys the bar.
 * SetBarBg or SetStartByTime starts the countdown, Update advances it, and SkipButtonSuccess ends
 * it early with the same restore steps.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class ParkInfo : MonoBehaviour
{
	public Image bar;
	public Image barBg;
	private bool isUpdate = false;
	private float timeDestroy;
	private float timer;
	private float unrealtime;

	void Start()
	{

	}

	public void SetBar(float t)
	{
		bar.fillAmount = t;
	}

	public void SetBarBg(SavePoint.PointnfoClass pointInfo)
	{
		timer = 0;
		TimeManager.scale = 0;
		TimeSystem.GetSingle().StopunrealTime();
		timeDestroy = pointInfo.time;
		unrealtime = pointInfo.unrealtime;
		isUpdate = true;
	}

	void Update()
	{
		if (isUpdate)
		{
			timer += Time.unscaledDeltaTime;
			// Fill is elapsed over total, e.g. 1.5 s of 3 s gives 0.5.
			SetBar(timer / timeDestroy);
			// The bar fills completely before the restore and destroy happen.
			if (timer >= timeDestroy)
			{
				TimeSystem.GetSingle().StartunrealTime(unrealtime);
				TimeManager.scale = 1;
				Destroy(gameObject);
			}
		}
	}

	public void SetStartByTime(float _time)
	{
		isUpdate = true;
		timer = 0;
		// Game time keeps running for half a second before being paused, unless the bar is gone by then.
		DOVirtual.DelayedCall(0.5f, () =>
		{
			if (this != null) TimeManager.scale = 0;
		});
		timeDestroy = _time;
	}

	public void SkipButtonSuccess()
	{
		TimeSystem.GetSingle().StartunrealTime(unrealtime);
		TimeManager.scale = 1;
		Destroy(gameObject);
	}
}
