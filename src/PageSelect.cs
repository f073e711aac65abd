using UnityEngine;

/// <summary>
/// A paged view's page counter: nowPage stays within 0 and maxPage - 1.
/// </summary>
public class PageSelect : MonoBehaviour
{
    public int maxPage = 1;
    public int nowPage;

    public void ChangePage(int page)
    {
        nowPage = Mathf.Clamp(page, 0, Mathf.Max(0, maxPage - 1));
    }
}
