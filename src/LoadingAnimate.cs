/*
 * Holds a Loading reference and a car RectTransform; does nothing else.
 */
using UnityEngine;

public class LoadingAnimate : MonoBehaviour 
{
    public Loading loading;
    public RectTransform car;
	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}
}
