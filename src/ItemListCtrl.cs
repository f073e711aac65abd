/*
 * Rebuilds a horizontal row of shop cells by cloning a hidden template once per item and letting
 * each cell's ItemBuyButton load its data.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using GameDataEditor;

public class ItemListCtrl : MonoBehaviour 
{
    public RectTransform plane;
    public GameObject copyobj;
    public List<GameObject> list = new List<GameObject>();
	void Start () 
	{
        copyobj.SetActive(false);
	}

    public void CreatList(List<GDEItemData> datas)
    {
        // Old cells are destroyed first, so repeated calls replace the row instead of adding to
        // it.
        for(int i=0;i<list.Count;i++)
        {
            Destroy(list[i]);
        }
        list = new List<GameObject>();
        // The width grows by 100 per item while cells sit 59.5 apart from x=50, so the third cell
        // (i=2) lands at 169.
        plane.sizeDelta = new Vector2(datas.Count*100,100);
        for (int i = 0; i < datas.Count; i++)
        {
            GameObject cell=GameObject.Instantiate(copyobj) as GameObject;
            cell.transform.SetParent(plane);
            cell.transform.localScale = Vector3.one;
            cell.SetActive(true);
            cell.GetComponent<RectTransform>().anchoredPosition=new Vector2(50+i*59.5f,0);
            cell.GetComponent<ItemBuyButton>().LoadData(datas[i]);

            list.Add(cell);
        }
    }

    
	
	
}
