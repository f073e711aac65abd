/*
 * Cycles a UI Text through strs, fading each string in over 0.5 s and re-invoking itself every
 * changetime seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ChangeText : MonoBehaviour {
	public string[] strs;
	public int nowIndex=0;
	public float changetime=2;
	void Start () {
		// Change increments before showing, so the first string shown is the one after this random
		// start, wrapping to index 0.
		nowIndex=Random.Range(0,strs.Length);
		Change();
	}

	void Change()
	{
		nowIndex++;
		if(nowIndex>=strs.Length)nowIndex=0;
		GetComponent<Text>().text=strs[nowIndex];
		Invoke("Change",changetime);
		GetComponent<Text>().color=new Color(GetComponent<Text>().color.r,GetComponent<Text>().color.g,GetComponent<Text>().color.b,0);
		GetComponent<Text>().DOFade(1, 0.5f);
	}
}
