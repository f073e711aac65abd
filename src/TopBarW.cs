using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// The menu's top bar: shows the money and diamonds and opens the shop on one of its pages.
/// </summary>
public class TopBarW : MonoBehaviour
{
    public Text moneyText, diamondText;
    // The shop panel's UITween name; pages[i] is shown while pageButtons[i] is chosen.
    public string shopTweenName = "Shop";
    public List<GameObject> pages = new List<GameObject>();
    public List<ThreeStateButton> pageButtons = new List<ThreeStateButton>();
    public int cashPage = 0;

    void Update()
    {
        if (moneyText != null) moneyText.text = "" + Main.Sington().GetUserData().money;
        if (diamondText != null) diamondText.text = "" + Main.Sington().GetUserData().diamond;
    }

    public void OnCashClick()
    {
        ShowPage(cashPage);
    }

    public void ShowPage(int page)
    {
        UITween.ShowTween(shopTweenName);
        for (int i = 0; i < pages.Count; i++)
            UnlockTypePanel.ToggleOjectActive(pages[i], i == page);
        for (int i = 0; i < pageButtons.Count; i++)
        {
            if (pageButtons[i] != null)
                pageButtons[i].ChangeTo(i == page ? ThreeStateButton.Choosed : ThreeStateButton.Normal);
        }
    }
}
