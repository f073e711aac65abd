/*
 * Holds inspector references to star-count texts, free-mode objects and a tip object, with no
 * behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeModeLockInfo : MonoBehaviour
{

	public  Text[] destStarNumber;

	public  Text[] nowStarNumber;

	public  Text[] nowAndDestStarNumber;
	

	public GameObject[] freeModeObj;
	public  GameObject tip;

}
