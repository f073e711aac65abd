/*
 * Final mission step: starting it only posts the MissionComplete notification.
 */
using UnityEngine;

public class SuccessNode : MissionNode {
	//初始化
	public override void MissionInit () {
		base.MissionInit ();
	}
	//开始任务
	public override void MissionStart () {
		base.MissionStart ();
		NotificationCenter.DefaultCenter.PostNotification(this, "MissionComplete");
	}

	public override void MissionComplete ()
	{
		base.MissionComplete ();
		//把所以nextNode启动
		StartNextNodes ();
	}
}
