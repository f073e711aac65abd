using UnityEngine;

/// <summary>
/// A rest stop. When the car's "ParkCube" stops inside it, the park bar is shown with this
/// point's wait: pointInfo.time real seconds standing for pointInfo.unrealtime seconds of the game
/// clock. In mission mode the stop also saves the car there. It waits again only after the car
/// has left or been destroyed.
/// </summary>
public class SavePoint : MonoBehaviour
{
	[System.Serializable]
	public class PointnfoClass
	{
		public float time = 3;
		public float unrealtime = 8 * 3600;
	}

	public PointnfoClass pointInfo = new PointnfoClass();
	Transform car;
	bool used;

	void OnTriggerEnter(Collider col)
	{
		if (col.name == "ParkCube")
		{
			car = col.transform;
		}
	}

	void OnTriggerExit(Collider col)
	{
		if (col.name == "ParkCube")
		{
			car = null;
			used = false;
		}
	}

	void Update()
	{
		// A bus destroyed inside (a reset or a new level) sends no exit, so it frees the stop too.
		if (car == null)
		{
			used = false;
		}
		if (car == null || used)
		{
			return;
		}
		// Horizontal speed of the car's body, which carries the Rigidbody as ParkArea reads it.
		Vector3 s = car.parent.GetComponent<Rigidbody>().velocity;
		s.y = 0;
		if (s.magnitude < 0.1f)
		{
			used = true;
			if (MissionManager.single != null)
			{
				MissionManager.single.SaveCarPosition();
				CarInfo.GetSingle().PreIsSave = true;
			}
			// The park bar, as ParkArea shows it.
			Instantiate(Resources.Load<GameObject>("ParkInfo")).GetComponent<ParkInfo>().SetBarBg(pointInfo);
		}
	}
}
