/*
 * Attaches a separate body object to the root of a target vehicle. ParkOK moves the body to the
 * root's child named Connect, joins its CharacterJoint to the root's Rigidbody and records it on
 * the root's PartyBus. It can re-centre the joint's twist limits on the current heading
 * difference, then hands the body to physics.
 */
using UnityEngine;

/// <summary>
/// Connect body to truck.
/// </summary>
public class ConnectBodyToTruck : MonoBehaviour {

	public GameObject body;
	public bool reCaculateTwistLimit = true;
	// Use this for initialization
	void Start () {
	
	}

	private void ParkOK(GameObject target)
	{
		Transform connectionPoint = target.transform.root.FindChild("Connect");
		body.transform.position  = connectionPoint.position;
		Rigidbody bodyRigidbody = body.GetComponent<Rigidbody>();
		CharacterJoint bodyCharacterJoint = body.GetComponent<CharacterJoint>();
		bodyCharacterJoint.connectedBody = target.transform.root.GetComponent<Rigidbody>();
		target.transform.root.GetComponent<PartyBus>().nowConnetBody = bodyRigidbody;

		if (reCaculateTwistLimit) {
			CaculateTwistLimit (bodyCharacterJoint);
		}

		// Kinematic is cleared last, so the body starts simulating only after it is positioned and
		// jointed.
		bodyRigidbody.isKinematic = false;
	}

	/// <summary>
	/// Caculates the twist limit.
	/// </summary>
	/// <param name="characterJoint">Character joint.</param>
	private static void CaculateTwistLimit(CharacterJoint characterJoint)
	{
		SoftJointLimit lowLimit = characterJoint.lowTwistLimit;
		SoftJointLimit highLimit = characterJoint.highTwistLimit;
		
		Vector3 trunkFront = characterJoint.connectedBody.transform.forward; trunkFront.y = 0;
		Vector3 bodyFront = characterJoint.transform.forward;
		Vector3 bodyRight = characterJoint.transform.right;
		bodyFront.y = 0;
		
		// Signed offset is the angle between the flattened forwards, negative when the truck's
		// forward lies within 90° of the body's right. Example: limits -30/+50 give a total of 80,
		// and an offset of 20 turns them into -20/+60.
		float jointTwistOffset = (Vector3.Angle(trunkFront, bodyRight) < 90 ? -1 : 1) * Vector3.Angle(bodyFront, trunkFront);
		float totalMaxAngle = Mathf.Abs(lowLimit.limit) + Mathf.Abs(highLimit.limit);
		
		Debug.Log("Joint Twist Offset " + jointTwistOffset + " --> Total Max Angle " + totalMaxAngle);
		
		lowLimit.limit = -totalMaxAngle / 2 + jointTwistOffset;
		highLimit.limit = +totalMaxAngle / 2 + jointTwistOffset;
		characterJoint.lowTwistLimit = lowLimit;
		characterJoint.highTwistLimit = highLimit;
	}
}
