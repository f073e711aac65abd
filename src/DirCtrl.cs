/*
 * Toggles a Dpad axis between forward (multiplier 1) and reversed (-1) and swaps which of two
 * buttons shows as selected; Start defaults to OnUp.
 */
using UnityEngine;
using CnControls;

public class DirCtrl : MonoBehaviour {
	public DpadAxis button;
	public TwoStateButton dButton,rButton;
	
	// Use this for initialization
	void Start () {
		OnUp ();
	}
	
	public void OnUp(){
		button.AxisMultiplier = 1;
		rButton.ChangeToNormal ();
		dButton.ChangeToSelect ();
	}
	
	public void OnDown(){
		dButton.ChangeToNormal ();
		rButton.ChangeToSelect ();
		button.AxisMultiplier = -1;
	}
}
