/*
 * Arrow placed at target that points horizontally toward the nowTarget of the scene's
 * MissionHandle. It is hidden by zero scale when show is false or when the flat distance falls
 * outside distanceRange.
 */
using UnityEngine;

public class MissionArrow : MonoBehaviour {

	public Transform target;
	public float value1 = 15;
	public float value2 = 20;
	public Vector3 angleOffset;
	Vector3 point;
	Vector3 point2;
	MissionHandle mission;
	public bool show = true;

	public Vector2 distanceRange = new Vector2(10,1000);

	void Start () {
	
	}
	
	// Update is called once per frame
	void LateUpdate () {
		// The handle is looked up each frame until one is found; with a handle but no nowTarget
		// the arrow waits, and without target or handle it destroys itself.
		if(!mission)
			mission = (MissionHandle)FindObjectOfType(typeof(MissionHandle));
		if(mission && mission.nowTarget==null)return;
		if(!target || !mission)
		{
			Debug.Log("notargetorlevelsingle");
			Destroy(gameObject);
			return;
		}
		transform.position = target.position;
		transform.LookAt(mission.nowTarget.transform.position);
		transform.eulerAngles = new Vector3(0,transform.eulerAngles.y,0);
		transform.Rotate(angleOffset);

		point = mission.nowTarget.transform.position;
		point.y = transform.position.y;
		if(Vector3.Distance(point,transform.position)<distanceRange.x || Vector3.Distance(point,transform.position)>distanceRange.y)
		{
			transform.localScale = Vector3.zero;
		}else{
			transform.localScale = Vector3.one;
		}

		if(!show)
		{
			transform.localScale = Vector3.zero;
		}

		point = target.forward;
		point.y = 0;
		point = point.normalized;
		point2 = transform.forward;
		point2.y = 0;
		point2 = point2.normalized;
		// Tilt for the next frame: facing 0° or 180° from target's forward gives percent 1, so x
		// tilt is value1 and z tilt is 0; at 90° x is 0 and z is value2.
		float angle = (Vector3.Angle(point,point2)-90);
		float percent = Mathf.Abs(angle)/90;
		angleOffset.x = percent*value1;
		angleOffset.z = (1-percent)*value2;
	}
}
