using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Follow camera: each LateUpdate places the camera by the current preset behind the target,
/// eased by the preset's damping, or at once after an immediate change.
/// </summary>
public class SmoothFollow : MonoBehaviour {
	public Transform target;
	public List<SmoothFollowData> followDatas = new List<SmoothFollowData> {
		new SmoothFollowData("Camera1", 12, 5, Vector3.zero),
		new SmoothFollowData("Camera2", 22, 14, Vector3.zero),
		new SmoothFollowData("Camera3", 18, 7, Vector3.zero),
		new SmoothFollowData("CarBack", 8, 3, Vector3.zero),
		new SmoothFollowData("Dead", 16, 10, new Vector3(0, 90, 0)),
		new SmoothFollowData("FristCamera", -2, 2.5f, Vector3.zero, 2.3f, 20),
	};
	public SmoothFollowData nowFollowData;
	bool snap = true;

	public SmoothFollowData GetData (string cameraName) {
		return followDatas.Find(d => d.name==cameraName);
	}

	public void ChangeCameraByName (string cameraName, bool immediately) {
		nowFollowData = GetData(cameraName);
		if(immediately){
			snap = true;
			LateUpdate();
		}
	}

	public void GiveSingleTarget (Transform newTarget) {
		target = newTarget;
		snap = true;
	}

	// A copy of data replaces the preset of the same name, following newTarget.
	public void OverrideCamera (SmoothFollowData data, Transform newTarget) {
		SmoothFollowData copy = data.Copy();
		copy.target = newTarget;
		int index = followDatas.FindIndex(d => d.name==copy.name);
		if(nowFollowData==followDatas[index])
			nowFollowData = copy;
		followDatas[index] = copy;
	}

	void LateUpdate () {
		if(nowFollowData==null)
			nowFollowData = followDatas[0];
		Transform follow = nowFollowData.target!=null ? nowFollowData.target : target;
		if(follow==null) return;
		Quaternion rotation = Quaternion.Euler(0, follow.eulerAngles.y, 0)*Quaternion.Euler(nowFollowData.angleOffset);
		Vector3 wanted = follow.position+rotation*new Vector3(0, nowFollowData.height, -nowFollowData.distance);
		float t = snap ? 1 : Mathf.Clamp01(nowFollowData.damping*Time.deltaTime);
		snap = false;
		transform.position = Vector3.Lerp(transform.position, wanted, t);
		transform.LookAt(follow.position+rotation*new Vector3(0, nowFollowData.lookHeight, nowFollowData.lookAhead));
	}
}
