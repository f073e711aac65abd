/*
 * Builds a row of page indicator dots, one per garage car, and highlights the dot of the selected
 * car. Start sizes the row from Garage.garage.cars and delays Creat by 0.1 seconds. Creat replaces
 * any existing dots and lays them out through FreashPosition. Each frame, Update copies the
 * garage's selected index and restyles every dot, using different sprites for unlocked and locked
 * cars.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PagePoint : MonoBehaviour
{
    public int maxNum = 5;
    public float yDistance;
    public float xDistance=10;
    public Sprite choosePoint;
    public Sprite chooselockCarPoint;
    public Sprite noChoosePoint;
    public Sprite noChoosePoint2;
    public Vector2 positionOffset = Vector2.zero;
    public bool freashPositionInRuntime;
    public Color color;
    /// <summary>
    /// Index of the highlighted dot; Update overwrites it from Garage.garage.nowCar each frame, so
    /// an index set by RandomIndex lasts only until the next Update.
    /// </summary>
    int nowIndex;
    public List<Image> points = new List<Image>();
    void Start()
    {
        points.Clear();
        maxNum = Garage.garage.cars.Count;
        // The build is delayed by 0.1 seconds through Invoke by name; until then FreashPoint does
        // nothing, because the list is empty.
        Invoke("Creat", 0.1f);

    }
    public void Creat()
    {
        for (int i = 0; i < points.Count; i++)
        {
            if (points[i] != null)
            {
                // Destroy is deferred and cannot be used outside play mode, so rebuilds in the
                // editor use DestroyImmediate.
                if (Application.isPlaying)
                {
                    Destroy(points[i].gameObject);
                }
                else
                {
                    DestroyImmediate(points[i].gameObject);
                }
            }
        }
        points.Clear();
        for (int i = 0; i < maxNum; i++)
        {
            GameObject point = new GameObject();

            // Starts at zero size; the SetNativeSize call in FreashPoint later gives each dot its
            // sprite's size.
            point.AddComponent<Image>().rectTransform.sizeDelta = Vector2.zero;
            point.name = "point" + i;
            // SetParent keeps the world transform by default, so the local scale is reset to one
            // afterwards.
            point.transform.SetParent(transform);
            point.transform.localScale = Vector3.one;
            points.Add(point.GetComponent<Image>());
            point.GetComponent<Image>().color = color;
        }
        FreashPosition();

    }
    public void FreashPosition()
    {
        // Dot i sits at positionOffset plus i times the spacing: with xDistance 10 and yDistance
        // 0, dot 3 lands at (30, 0) plus the offset.
        points[0].GetComponent<RectTransform>().anchoredPosition = positionOffset;
        for (int i = 1; i < points.Count; i++)
        {
            points[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(i * xDistance, i * yDistance) + positionOffset;
        }
    }
    public void FreashPoint()
    {
        if (points.Count != 0)
        {
            // Each dot first gets a base sprite: noChoosePoint for an unlocked car, noChoosePoint2
            // for a locked one, or noChoosePoint outside play mode. The current dot is then
            // overridden with choosePoint or chooselockCarPoint by the same lock test.
            for (int i = 0; i < points.Count; i++)
            {
                if (Application.isPlaying)
                {
                    if (Garage.garage.cars[i].isunlcok)
                    {
                        points[i].sprite = noChoosePoint;
                    }
                    else
                    {
                        points[i].sprite = noChoosePoint2;
                    }
                }
                else
                {
                    points[i].sprite = noChoosePoint;
                }
                // Resizes the dot to the sprite just assigned.
                points[i].SetNativeSize();
            }
            if (Garage.garage.cars[nowIndex].isunlcok)
            {
                points[nowIndex].sprite = choosePoint;
            }
            else
            {
                points[nowIndex].sprite = chooselockCarPoint;
            }
            points[nowIndex].SetNativeSize();

        }
    }
    void Update()
    {

        if (freashPositionInRuntime)
        {
            FreashPosition();
        }
        FreshPointIdex();
        FreashPoint();
    }
    public void FreshPointIdex()
    {
        nowIndex = Garage.garage.nowCar;
    }
    public void RandomIndex()
    {
        // Random.Range with int arguments excludes the maximum, so the result runs from 0 to
        // maxNum - 1.
        nowIndex = Random.Range(0, maxNum);
        FreashPoint();
    }
}
