using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;

/// <summary>
/// The garage scene's hub: the car records, the index of the viewed car and the item chosen in the
/// detail rows. An item picked in ItemView or ItemBuyButton becomes the current car's temp item for
/// the preview, and its now item once it is unlocked; PartyBus is told through its notices.
/// </summary>
public class Garage : MonoBehaviour
{
    public static Garage garage;
    public List<GDECarData> cars = new List<GDECarData>();
    public int nowCar;
    public GDEItemData choosedInDetail;

    // The detail rows (paint, wheel, image) and the shop cells built for the current car.
    public List<ViewRoot> viewRoots = new List<ViewRoot>();
    public ItemListCtrl paintCells, wheelCells;
    // The preview bus of each car (only the viewed car's shows) and its speed display.
    public List<GameObject> buses = new List<GameObject>();
    public PropertyDisplayer speed;

    void Awake()
    {
        garage = this;
        // Main loads the data on first use.
        string key = Main.Sington().GetUserData().nowcar;
        cars = GDEDataExtensions.GetDataList<GDECarData>();
        // An unknown nowcar falls back to the first car.
        nowCar = Mathf.Max(0, cars.FindIndex(car => car.Key == key));
        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeColor");
        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeWheel");
        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeImage");
        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeBoard");
        NotificationCenter.DefaultCenter.AddObserver(this, "FreashPage");
    }

    void Start()
    {
        FreashPage(null);
    }

    // The garage's arrow buttons: step to the next or previous car, wrapping.
    public void NextCar()
    {
        nowCar = (nowCar + 1) % cars.Count;
        FreashPage(null);
    }

    public void PreviousCar()
    {
        nowCar = (nowCar + cars.Count - 1) % cars.Count;
        FreashPage(null);
    }

    /// <summary>
    /// Shows the viewed car, e.g. after a step or after an offer unlocked something: its bus,
    /// rows, cells and speed (as PartyBus sets it). An unlocked one becomes the user's car.
    /// </summary>
    void FreashPage(NotificationCenter.Notification note)
    {
        GDECarData car = cars[nowCar];
        if (car.isunlcok)
            Main.Sington().GetUserData().nowcar = car.Key;
        for (int i = 0; i < buses.Count; i++)
            buses[i].SetActive(i == nowCar);
        for (int i = 0; i < viewRoots.Count; i++)
            viewRoots[i].AddItems();
        paintCells.CreatList(cars[nowCar].paint_list);
        wheelCells.CreatList(cars[nowCar].wheel_list);
        speed.Fill(car.speed + car.nowLevel * car.speedAdd);
    }

    GDEItemData ItemOf(NotificationCenter.Notification note)
    {
        ItemView view = note.sender as ItemView;
        if (view != null) return view._data;
        // A shop cell's unlock shows in the detail rows at once.
        viewRoots.ForEach(row => row.itemAll.ForEach(cell => cell.RefreshCellView()));
        return ((ItemBuyButton)note.sender).data;
    }

    void ChangeColor(NotificationCenter.Notification note)
    {
        GDEItemData item = ItemOf(note);
        cars[nowCar].temppaint = item;
        if (item.isunlcok) cars[nowCar].nowpaint = item;
        TellBus(item, "FreashPartyBusSurface_Temp_Color");
    }

    void ChangeWheel(NotificationCenter.Notification note)
    {
        GDEItemData item = ItemOf(note);
        cars[nowCar].tempwheel = item;
        if (item.isunlcok) cars[nowCar].nowwheel = item;
        TellBus(item, "FreashPartyBusSurface_Temp_Wheel");
    }

    void ChangeImage(NotificationCenter.Notification note)
    {
        GDEItemData item = ItemOf(note);
        cars[nowCar].tempimage = item;
        if (item.isunlcok) cars[nowCar].nowimage = item;
        TellBus(item, "FreashPartyBusSurface_Temp_Image");
    }

    /// <summary>
    /// A side rail has no slot on the car record; an installed one only refreshes the bus.
    /// </summary>
    void ChangeBoard(NotificationCenter.Notification note)
    {
        GDEItemData item = ItemOf(note);
        if (item.isunlcok)
            NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
    }

    /// <summary>
    /// An unlocked item refreshes the whole surface from the now items first; the temp notice
    /// then previews the chosen item.
    /// </summary>
    void TellBus(GDEItemData item, string tempNotice)
    {
        if (item.isunlcok)
            NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
        NotificationCenter.DefaultCenter.PostNotification(this, tempNotice);
    }
}
