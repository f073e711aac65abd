using UnityEngine;

/// <summary>
/// One named follow camera preset: how far behind and how high the camera sits, the rotation
/// offset around the target, and where it looks (lookAhead along the target's forward).
/// </summary>
[System.Serializable]
public class SmoothFollowData {
	public string name;
	public float distance = 10;
	public float height = 5;
	public Vector3 angleOffset;
	public float lookHeight = 1;
	public float lookAhead;
	public float damping = 5;
	// Optional own target (set by SmoothFollow.OverrideCamera); null follows the camera's target.
	public Transform target;

	public SmoothFollowData (string name, float distance, float height, Vector3 angleOffset, float lookHeight = 1, float lookAhead = 0) {
		this.name = name;
		this.distance = distance;
		this.height = height;
		this.angleOffset = angleOffset;
		this.lookHeight = lookHeight;
		this.lookAhead = lookAhead;
	}

	public SmoothFollowData Copy () {
		return (SmoothFollowData)MemberwiseClone();
	}
}
