/*
 * Counts objects named good inside the trigger, adding on enter and subtracting on exit and
 * posting GoodChange each time; Start reparents the goods to the root's parent.
 */
using UnityEngine;

public class GoodTriger : MonoBehaviour {
	public int totleGoods = 0;
	public Transform[] goods;
	// Use this for initialization
	void Start () {
		for(int i=0;i<goods.Length;i++)
		{
			goods[i].parent = transform.root.parent;
		}
	}

	void OnTriggerExit(Collider other){
		//触发体名称是good表示为货物
		if(other.gameObject.name=="good"){
			totleGoods--;
			NotificationCenter.DefaultCenter.PostNotification(this, "GoodChange");
		}
	
	}

	void OnTriggerEnter(Collider other){
		if(other.gameObject.name=="good"){
			totleGoods++;
			NotificationCenter.DefaultCenter.PostNotification(this, "GoodChange");
		}
	}
}
