using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Clones the level icon template under its parent; the template itself is hidden afterwards.
/// </summary>
public class LevelListMaker : MonoBehaviour
{
    public GameObject icon;

    public List<GameObject> MakeList(int count)
    {
        List<GameObject> list = new List<GameObject>();
        for (int i = 0; i < count; i++)
        {
            GameObject item = (GameObject)Instantiate(icon);
            item.SetActive(true);
            item.name = icon.name + i;
            item.transform.SetParent(icon.transform.parent);
            item.transform.localScale = Vector3.one;
            list.Add(item);
        }
        icon.SetActive(false);
        return list;
    }
}
