/*
 * Replaces a placeholder with a random skin variant: ChangeSkin loads the Skin/<type> prefab's
 * list, keeps the spot with probability density and instantiates a random member with the same
 * parent and scale, then destroys the placeholder.
 */
using UnityEngine;

public class ItemSkin : MonoBehaviour {
	public static ItemSkin loadSkinItem;
	public ItemSkinMember[] skinList;
	public string type = "Tree";
	void Start () {
		if(Application.loadedLevelName=="Garage")
		{
			ChangeSkin(SceneChanger.index);
		}
	}

	public void ChangeSkin(int index){
		loadSkinItem = Resources.Load<GameObject>("Skin/"+type).GetComponent<ItemSkin>();
		// A density of 0.7 means a roll above 0.7, about 30% of the time, destroys the placeholder
		// with no replacement.
		if(Random.Range(0f,1f)>loadSkinItem.skinList[index].density){
			Destroy(gameObject);
			return;
		}
		GameObject member = (GameObject)Instantiate(loadSkinItem.skinList[index].GetNewItem(),transform.position,transform.rotation);
		member.transform.parent = transform.parent;
		member.transform.localScale = transform.localScale;
		Destroy (gameObject);
	}
}

[System.Serializable]
public class ItemSkinMember{
	public string skinName;
	public GameObject[] skinList;
	public float density = 1;
	public GameObject GetNewItem(){
		return skinList[Random.Range(0,skinList.Length)];
	}

}
