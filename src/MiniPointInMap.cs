using UnityEngine;

/// <summary>
/// A point shown on the map that is on: it registers on MiniMap.single when enabled and again on
/// "AddToAnotherMap", and its marker (inMiniMapUI) follows this object on the map.
/// </summary>
public class MiniPointInMap : MonoBehaviour {
	public GameObject inMiniMapUI;
	MiniMap map;

	void OnEnable () {
		NotificationCenter.DefaultCenter.AddObserver(this, "AddToAnotherMap");
		AddToMap();
	}

	void OnDisable () {
		RemoveFromMap();
	}

	void AddToAnotherMap () {
		if(enabled && gameObject.activeInHierarchy)
			AddToMap();
	}

	void AddToMap () {
		MiniMap target = MiniMap.single;
		if(target==null){
			target = FindObjectOfType<MiniMap>();
			MiniMap.single = target;
		}
		if(target==null) return;
		if(target==map && inMiniMapUI!=null && target.points.Contains(this)) return;
		RemoveFromMap();
		map = target;
		map.points.Add(this);
		inMiniMapUI = map.AddMarker(null, transform.position, name+"_MapPoint");
	}

	void RemoveFromMap () {
		if(map!=null)
			map.points.Remove(this);
		if(inMiniMapUI!=null)
			Destroy(inMiniMapUI);
		inMiniMapUI = null;
		map = null;
	}

	void LateUpdate () {
		if(map!=null && inMiniMapUI!=null)
			inMiniMapUI.transform.localPosition = map.WorldToMap(transform.position);
	}
}
