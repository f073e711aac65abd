/*
 * Cycles this object's Light through red, green and blue and back again, half a second per step,
 * forever, using a looping DOTween sequence.
 */
using UnityEngine;
using DG.Tweening;

public class LightChange : MonoBehaviour 
{
    private Light  slight;
	void Start () 
	{
        slight = GetComponent<Light>();
        Sequence mySequence = DOTween.Sequence();
        mySequence.Append(slight.DOColor(Color.red, 0.5f));
        mySequence.Append(slight.DOColor(Color.green, 0.5f));
        mySequence.Append(slight.DOColor(Color.blue, 0.5f));
        mySequence.SetLoops(-1, LoopType.Yoyo);
	}
	
	void Update () 
	{
	
	}
}
