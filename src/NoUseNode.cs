/*
 * Mission step that completes as soon as it starts, passing control straight to the next nodes.
 */
using UnityEngine;

public class NoUseNode : MissionNode {
	//初始化
	public override void MissionInit () {
		base.MissionInit ();
	}
	//开始任务
	public override void MissionStart () {
		base.MissionStart ();
		MissionComplete ();
	}

	public override void MissionComplete ()
	{
		base.MissionComplete ();
		StartNextNodes ();
	}
}
