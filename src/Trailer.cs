using UnityEngine;

/// <summary>
/// Marks a trailer body; PartyBus finds it on the body it is hooked to.
/// </summary>
public class Trailer : MonoBehaviour {
}
