namespace GameDataEditor
{
	/// <summary>
	/// The keys of the ItemType records in the design data.
	/// </summary>
	public enum GDEItemTypeDataKeys
	{
		CashPack,
		Vehicle
	}
}
