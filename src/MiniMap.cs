using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A map (the UI minimap or the cab's 3D map). single is the map that is on; points are the map
/// points whose markers it shows. A world position maps to the map's local space at scale map units
/// per metre: in the XY plane for a UI map, in the XZ plane for a flat 3D map.
/// </summary>
public class MiniMap : MonoBehaviour {
	public static MiniMap single;
	public List<MiniPointInMap> points = new List<MiniPointInMap>();
	public float scale = 1;
	public bool flat;

	void OnEnable () {
		single = this;
	}

	void OnDisable () {
		if(single==this)
			single = null;
	}

	public Vector3 WorldToMap (Vector3 world) {
		Vector3 d = world*scale;
		return flat ? new Vector3(d.x, 0, d.z) : new Vector3(d.x, d.z, 0);
	}

	// Adds a marker under the map at the world position, from template (or an empty object).
	public GameObject AddMarker (GameObject template, Vector3 world, string markerName) {
		GameObject marker = template!=null ? (GameObject)Instantiate(template) : new GameObject();
		marker.name = markerName;
		marker.transform.SetParent(transform, false);
		marker.transform.localPosition = WorldToMap(world);
		marker.SetActive(true);
		return marker;
	}
}
