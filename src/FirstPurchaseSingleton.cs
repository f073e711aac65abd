using GameDataEditor;

/// <summary>
/// The first-purchase offer: the unlock items listed in it (firstPurchaseListOrder above 0).
/// </summary>
public class FirstPurchaseSingleton
{
	public static readonly FirstPurchaseSingleton instance = new FirstPurchaseSingleton();

	/// <summary>
	/// True while any first-purchase item is still for sale, so its button should be shown.
	/// </summary>
	public bool CheckButtonState()
	{
		foreach (GDEUnLockItemData item in GDEDataExtensions.GetDataList<GDEUnLockItemData>())
		{
			if (item.firstPurchaseListOrder > 0 && Main.CheckUnlockItemsAvailable(item))
			{
				return true;
			}
		}
		return false;
	}
}
