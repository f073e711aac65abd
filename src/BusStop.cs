using UnityEngine;
using DG.Tweening;

/// <summary>
/// A passenger stop, beside its ParkArea (the MissionPoint-tagged object). When the bus has parked
/// (ParkOK from the ParkArea) the waiting people walk to the bus and get in, one after another;
/// then "BusPeopleGoInOver" is posted, once per stop. Tweens, not a coroutine, run the boarding,
/// because the park node hides the zone as soon as it succeeds.
/// </summary>
public class BusStop : MonoBehaviour {
	public GameObject[] people = new GameObject[0];
	public float walkTime = 0.5f;
	bool boarded;

	void ParkOK (GameObject target) {
		if(boarded) return;
		boarded = true;
		float delay = 0;
		foreach(GameObject man in people){
			GameObject m = man;
			m.transform.DOMove(target.transform.position, walkTime).SetDelay(delay).OnComplete(() => m.SetActive(false));
			delay += walkTime;
		}
		DOVirtual.DelayedCall(delay+walkTime, () => NotificationCenter.DefaultCenter.PostNotification(this, "BusPeopleGoInOver"), false);
	}
}
