using UnityEngine;

/// <summary>
/// LevelSelect's page selector: the icons under content make pages of perPage, pageWidth apart,
/// and content slides to the chosen page.
/// </summary>
public class SelectType1 : PageSelect
{
    public RectTransform content;
    public int perPage = 10;
    public float pageWidth = 800;
    public float speed = 10;

    void Update()
    {
        int count = 0;
        for (int i = 0; i < content.childCount; i++)
        {
            if (content.GetChild(i).gameObject.activeSelf)
                count++;
        }
        maxPage = Mathf.Max(1, (count + perPage - 1) / perPage);
        ChangePage(nowPage);
        Vector2 position = content.anchoredPosition;
        position.x = Mathf.Lerp(position.x, -nowPage * pageWidth, Mathf.Clamp01(Time.unscaledDeltaTime * speed));
        content.anchoredPosition = position;
    }
}
