/*
 * Mission step that shows or hides the Door UI tween, playing the open sound when isOpen, then
 * completes at once and starts the following nodes.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class DoorNode : MissionNode {
	public bool isOpen = true;
	//初始化
	public override void MissionInit () {
		base.MissionInit ();
	}
	//开始任务
	public override void MissionStart () {
		base.MissionStart ();

		if(isOpen){
			UITween.ShowTween ("Door");
			MasterAudio.PlaySound ("Door_Open");
		}else{
			UITween.HideTween ("Door");
		}
		MissionComplete ();
	}

	public override void MissionComplete ()
	{
		base.MissionComplete ();
		StartNextNodes ();
	}
}
