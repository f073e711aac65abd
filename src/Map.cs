/*
 * Map tile that batches its children, keeps active only the child variant named after
 * SceneChanger.index and picks a random rotation from road data. ChooseRotateRandom loads mapDatas
 * from the 0Road or 90Road prefab depending on is90. It finds the entry whose inMap equals the
 * incoming vector and applies a random outRotate with its matching outMap.
 */
using UnityEngine;

public class Map : MonoBehaviour {
	public bool easy,medium,hard;
	Renderer[] list;
	public MapData[] mapDatas;
	public bool is90;
	public Vector2 outMapVec;

	void Awake () {
		list = transform.GetComponentsInChildren<Renderer>();
		// Combining is delayed by 0.1 s, so it runs after Start has deactivated the unused
		// variants.
		Invoke("BatchObj",0.1f);
	}

	void Start ()
	{
		// Tiles without a child named 0 skip the variant selection.
		if(transform.FindChild("0")==null)return;

		if(SceneChanger.index!=0)
		{
			transform.FindChild("0").gameObject.SetActive(false);
		}
		if(SceneChanger.index!=1)
		{
			transform.FindChild("1").gameObject.SetActive(false);
		}
		if(SceneChanger.index!=2)
		{
			transform.FindChild("2").gameObject.SetActive(false);
		}
		if(SceneChanger.index!=3)
		{
			transform.FindChild("3").gameObject.SetActive(false);
		}
	
	}
	
	void BatchObj () {
		StaticBatchingUtility.Combine(gameObject);
	}

	void SetDisVisibal()
	{
		for(int i=0;i<list.Length;i++)
		{
			list[i].enabled = false;
		}
	}

	public void ChooseRotateRandom(Vector2 mapVec)
	{
		if(!is90)
		{
			mapDatas = Resources.Load<GameObject>("RoadMapData/0Road").GetComponent<Map>().mapDatas;
		}else{
			mapDatas = Resources.Load<GameObject>("RoadMapData/90Road").GetComponent<Map>().mapDatas;
		}
		for(int i=0;i<mapDatas.Length;i++)
		{
			if(mapDatas[i].inMap==mapVec)
			{
				int index = Random.Range(0,mapDatas[i].outMap.Length);
				transform.eulerAngles = new Vector3(0,mapDatas[i].outRotate[index],0);
				outMapVec =  mapDatas[i].outMap[index];
				break;
			}
		}
	}

	void SetVisibal()
	{
		for(int i=0;i<list.Length;i++)
		{
			list[i].enabled = true;
		}
	}
}

[System.Serializable]
public class MapData{
	public Vector2 inMap;
	public float[] outRotate;
	public Vector2[] outMap;
}
