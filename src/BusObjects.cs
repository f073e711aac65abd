using UnityEngine;

/// <summary>
/// The bus's outside body and its cab interior, swapped by the inside camera.
/// </summary>
public class BusObjects : MonoBehaviour {
	public GameObject outsideBusObject;
	public GameObject insideBusObject;
}
