/*
 * Drives the driver's animator from the Horizontal input: positive input cross-fades to
 * DriveTurnRight, negative to DriveTurnLeft and zero to IdleDrive, each over 0.1 s.
 */
using UnityEngine;

public class DriverMan : MonoBehaviour {
	Animator animator;
	public float oldAxis = 0;
	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		if(CnControls.CnInputManager.GetAxis("Horizontal")>0)
		{
			// The state check keeps the cross-fade from restarting every frame while that state is
			// already playing.
			if(!animator.GetCurrentAnimatorStateInfo(0).IsName("DriveTurnRight"))
				animator.CrossFade("DriveTurnRight",0.1f);
		}
		if(CnControls.CnInputManager.GetAxis("Horizontal")<0)
		{
			if(!animator.GetCurrentAnimatorStateInfo(0).IsName("DriveTurnLeft"))
				animator.CrossFade("DriveTurnLeft",0.1f);
		}
		if(CnControls.CnInputManager.GetAxis("Horizontal")==0)
		{
			if(!animator.GetCurrentAnimatorStateInfo(0).IsName("IdleDrive"))
				animator.CrossFade("IdleDrive",0.1f);
		}
		
		oldAxis = CnControls.CnInputManager.GetAxis("Horizontal");
	}
}
