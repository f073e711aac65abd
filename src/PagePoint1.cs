/*
 * Page indicator dots for a PageSelect. Start waits 0.1 s before calling Creat, which replaces any
 * existing dots with one Image per page of selector.maxPage and lays them out. Every frame, Update
 * then gives every dot the unselected sprite and the dot at selector.nowPage the selected one, and
 * re-lays them out when freashPositionInRuntime is set.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class PagePoint1 : MonoBehaviour 
{
    public List<Image> points=new List<Image>();
    public Sprite choosePoint, noChoosePoint;
    public float xDistance = 10, yDistance;
    public Vector2 positionOffset;
    public PageSelect selector;
    public bool freashPositionInRuntime;
    void Start () 
    {
        points.Clear();
        Invoke("Creat",0.1f);
	}

    public void Creat()
    {
        for (int i = 0; i < points.Count; i++)
        {
            if (points[i]  != null)
                Destroy(points[i].gameObject);
        }
        for (int i = 0; i < selector.maxPage; i++)
        {
            GameObject point = new GameObject();
            // The size starts at zero; SetNativeSize in FreashPoint later sizes each dot to its
            // sprite.
            point.AddComponent<Image>().rectTransform.sizeDelta = Vector2.zero;
            point.name = "point" + i;
            point.transform.SetParent(transform);
            point.transform.localScale = Vector3.one;
            points.Add(point.GetComponent<Image>());
        }

        FreashPosition();
    }

    void FreashPosition()
    {
        for (int i = 0; i < points.Count; i++)
        {
            // Dot i sits i steps from the offset: with xDistance 10, yDistance 0 and offset (5,0),
            // dot 3 lands at (35,0).
            points[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(i * xDistance, i * yDistance) + positionOffset;
        }
    }
    void FreashPoint()
    {
        // There are no dots until Creat has run, so nothing is drawn before then.
        if (points.Count == 0)
            return;

        for (int i = 0; i < points.Count; i++)
        {
            points[i].sprite = noChoosePoint;
            points[i].SetNativeSize();
        }

        points[selector.nowPage].sprite = choosePoint;
        points[selector.nowPage].SetNativeSize();
    }
  
	void Update () 
    {
        if (freashPositionInRuntime)
        {
            FreashPosition();
        }
        FreashPoint();
	}
}
