using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// The menu's top bar: shows the money and diamonds and opens the shop on the page of a tab.
/// </summary>
public class TopBarW : MonoBehaviour
{
    public Text moneyText, diamondText;
    // The shop's pages, the cash page first; pages[i] is shown while pageButtons[i] is chosen.
    public List<GameObject> pages = new List<GameObject>();
    public List<ThreeStateButton> pageButtons = new List<ThreeStateButton>();

    void Update()
    {
        moneyText.text = Main.Sington().GetUserData().money.ToString();
        diamondText.text = Main.Sington().GetUserData().diamond.ToString();
    }

    public void OnCashClick()
    {
        OnPageClick(0);
    }

    // A tab's button: shows the shop on that page and marks that tab chosen.
    public void OnPageClick(int page)
    {
        UITween.ShowTween("Shop");
        for (int i = 0; i < pages.Count; i++)
            pages[i].SetActive(i == page);
        for (int i = 0; i < pageButtons.Count; i++)
            pageButtons[i].ChangeTo(i == page ? ThreeStateButton.Choosed : ThreeStateButton.Normal);
    }
}
