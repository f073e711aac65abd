using UnityEngine;

/// <summary>
/// One step of a level's mission chain. A handle inits every node, starts the first, and each
/// node starts its next nodes when it completes.
/// </summary>
public class MissionNode : MonoBehaviour {
	public string nodeName;
	public bool isActive;
	public MissionHandle missionHandle;
	public MissionNode[] nextNodes = new MissionNode[0];

	void Awake () {
		if(string.IsNullOrEmpty(nodeName))
			nodeName = name;
	}

	public virtual void MissionInit () {
	}

	public virtual void MissionStart () {
		isActive = true;
		name = nodeName+"--Running...";
		if(missionHandle==null && transform.parent!=null)
			missionHandle = transform.parent.GetComponent<MissionHandle>();
		if(missionHandle!=null)
			missionHandle.nowTarget = gameObject;
	}

	public virtual void MissionComplete () {
		isActive = false;
		name = nodeName+"--Complete";
	}

	public void StartNextNodes () {
		for(int i=0;i<nextNodes.Length;i++)
			nextNodes[i].MissionStart();
	}
}
