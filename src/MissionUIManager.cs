using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;

/// <summary>
/// The mission panel of mission mode: lists the missions of the point the car is at, one copy of
/// itemTemplate (a Button with a Text) each; clicking one takes that mission.
/// </summary>
public class MissionUIManager : MonoBehaviour
{
	public static MissionUIManager single;

	public GameObject panel;
	public Text titleText;
	public Transform listRoot;
	public GameObject itemTemplate;
	List<GDEMissionItemData> missions = new List<GDEMissionItemData>();
	List<GameObject> items = new List<GameObject>();

	void Awake()
	{
		single = this;
	}

	/// <summary>
	/// Opens the panel with the missions and title of the GDEMissionPointData keyed pointName (an
	/// empty title and list when there is none), or closes it.
	/// </summary>
	public void OpenMissionPanel(bool open, string pointName)
	{
		panel.SetActive(open);
		for (int i = 0; i < items.Count; i++)
		{
			Destroy(items[i]);
		}
		items.Clear();
		missions.Clear();
		if (!open)
		{
			return;
		}
		titleText.text = string.Empty;
		GDEMissionPointData point;
		if (Main.Sington().GetGameDate().TryGetCustom(pointName, out point))
		{
			missions.AddRange(point.MissionItems);
			titleText.text = point.FactoryName;
		}
		for (int i = 0; i < missions.Count; i++)
		{
			int index = i;
			GameObject item = Instantiate(itemTemplate);
			item.transform.SetParent(listRoot, false);
			item.SetActive(true);
			item.GetComponentInChildren<Text>().text = missions[i].MissionName + "  $" + missions[i].Reward;
			item.GetComponent<Button>().onClick.AddListener(() => TakeMission(index));
			items.Add(item);
		}
	}

	/// <summary>
	/// Takes the listed mission at index and closes the panel.
	/// </summary>
	public void TakeMission(int index)
	{
		MissionManager.single.StartMission(missions[index]);
		OpenMissionPanel(false, null);
	}
}
