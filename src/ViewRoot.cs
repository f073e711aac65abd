/*
 * Garage list of paint, wheel or image items for the current car. AddItems takes the list that
 * matches itemType from the current car, clones itemPrefab until there is one view per item, then
 * selects a default. ChangeSelected fills the views, hides any extras and marks the item with the
 * matching key as chosen.
 */
using UnityEngine;
using System.Collections.Generic;

public class ViewRoot : MonoBehaviour {
	public enum ItemType{paint,wheel,image};
	public ItemType itemType;
	public GameObject itemPrefab;
	public List<ItemView> itemAll;
	public List<GameDataEditor.GDEItemData> itemDatas;
	Garage garage;
	GameDataEditor.GDECarData nowCar;
	//选择的时候 区分解锁
	public bool defaultChooseUnlockItem=true;
	 void Start ()
	{
		
		garage=Garage.garage;
	}
	public void AddItems()
	{
		if(garage==null)
		{
			garage=Garage.garage;
		}
		nowCar=garage.cars[garage.nowCar];
		//确认数据
		RestItemsData();
		//生成需要的ui
		for(int i=itemDatas.Count-itemAll.Count;i>0;i--)
		{
			GameObject item=(GameObject)Instantiate(itemPrefab);
			item.SetActive(true);
			item.transform.SetParent(itemPrefab.transform.parent);
			item.transform.localScale=Vector3.one;
			itemAll.Add(item.GetComponent<ItemView>());
		}
		itemPrefab.SetActive(false);
		//刷新信息
		FreshCarInfo();
	}

	/// <summary>
	/// With defaultChooseUnlockItem set, the first item whose isunlcok is false wins; otherwise, or
	/// when there is none, the car's current item for this type is used.
	/// </summary>
	public GameDataEditor.GDEItemData GetDefaultData()
	{
		GameDataEditor.GDEItemData target=null;
		if(defaultChooseUnlockItem)
		{
			for(int i=0;i<itemDatas.Count;i++)
			{
				if(itemDatas[i].isunlcok==false)
				{
					target=itemDatas[i];
					break;
				}
			}
		}
		if(target==null)
		{
			switch(itemType)
			{
			case ItemType.paint:
				target=nowCar.nowpaint;
				break;
			case ItemType.wheel:
				target=nowCar.nowwheel;
				break;
			case ItemType.image:
				target=nowCar.nowimage;
				break;
			}
		}
		return target;
	}

	public void RestItemsData()
	{switch(itemType)
			{
			case ItemType.paint:
				itemDatas=nowCar.paint_list;
				break;
			case ItemType.wheel:
				itemDatas=nowCar.wheel_list;
				break;
			case ItemType.image:
				itemDatas=nowCar.image_list;
				break;
			}
	}

	public void FreshCarInfo()
	{
		ChangeSelected(GetDefaultData());
	}

	public void ChangeSelected(GameDataEditor.GDEItemData targetSelectData)
	{
		for(int i=0;i<itemAll.Count;i++)
		{
			// Views left over from a car with more items are hidden.
			itemAll[i].gameObject.SetActive(i<itemDatas.Count);
			if(i>=itemDatas.Count) continue;
			itemAll[i].SetData(itemDatas[i]);
			itemAll[i].viewRoot=this;
			// The match is made by Key, and the matched view also has its OnClick run.
			if(itemDatas[i].Key==targetSelectData.Key)
			{
				itemAll[i].SetChoosed(true);
				itemAll[i].OnClick();
			}else{
				itemAll[i].SetChoosed(false);
			}
		}
	}
	/// <summary>
	/// Click path: clears the chosen mark on every view, then sets it on the clicked one alone.
	/// </summary>
	public void ChangeSelected(ItemView itemCliced)
	{
		for(int i=0;i<itemAll.Count;i++)
		{
			itemAll[i].SetChoosed(false);
		}
		itemCliced.SetChoosed(true);
	}
}
