/*
 * Pulses a per-renderer material between its own colour and half-strength white forever with a
 * DOTween yoyo, and marks the object's position in the editor with a red sphere.
 */
using UnityEngine;
using DG.Tweening;

public class Pai : MonoBehaviour 
{
    public Material mat;
    static bool show=true;
	void Start () 
	{
        mat = GetComponent<Renderer>().material;
        mat.DOColor(Color.white*0.5f, 0.8f).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo);  
	}
	
	void Update () 
	{
	}
    void OnDrawGizmos()
    {
        if (!show) return;

        Gizmos.color = Color.red;
        Gizmos.DrawSphere(transform.position, 5);
    }
    
}
