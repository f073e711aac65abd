using UnityEngine;

/// <summary>
/// The cab's instruments; mini3Dmap is the dashboard map used while the inside camera is on.
/// </summary>
public class CarMachineCtrl : MonoBehaviour {
	public MiniMap mini3Dmap;
}
