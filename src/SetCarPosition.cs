using UnityEngine;

public class SetCarPosition : MonoBehaviour {
	// Use this for initialization
	void Start () {
		SetPosition();
	}

	[ContextMenu("SetPosition")]
	public void SetPosition()
	{
		// Moves the car here on scene start, then hides this marker.
		CarParkGameRule.ChangeCarPosiiton(transform,1);
		gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
