/*
 * Tip mission step: after delayTime it shows the tip under the root's parent and sets
 * TimeManager.scale to 0. From one second later, a click completes the step, returns the tip to
 * this node and restores scale 1.
 */
using UnityEngine;
using DG.Tweening;

public class TipNode : MissionNode {

	public bool readOver = false;
	bool doOnce = true;
	public GameObject tip;
	public float delayTime =1;
	public override void MissionInit () {
		base.MissionInit ();
		tip.SetActive(false);
	}
	//开始任务
	public override void MissionStart () {
		// base.MissionStart is not called here; the active flag, name and handle are set directly.
		isActive = true;
		name = nodeName+"--Running...";
		if(missionHandle==null)
			missionHandle= transform.parent.GetComponent<MissionHandle>();
		Invoke("ShowTip",delayTime);
	}

	

	void ShowTip()
	{
		tip.transform.parent = transform.root.parent;
		tip.SetActive(true);
		
		TimeManager.scale=0;
		DOVirtual.DelayedCall(1, ReadOver);
	}

	void ReadOver()
	{
		readOver = true;
	}

	void Update(){
		if(readOver && doOnce && Input.GetMouseButtonDown(0)){
			doOnce=false;
			MissionComplete();
		}
	}

	public override void MissionComplete ()
	{
		base.MissionComplete ();
		tip.SetActive(false);
		tip.transform.parent = transform;
		TimeManager.scale=1;
	}
}
