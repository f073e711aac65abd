using UnityEngine;
using milaTor.Widget;


/// <summary>
/// This data object is the basis for the repository in the WidgetDatabase.cs
/// </summary>
[System.Serializable]
public class WidgetData
{
    public WidgetName Id;	
	/// <summary>
	/// Renaming this serialized field drops values already saved in the database asset.
	/// </summary>
	public string perfabPath;
    public bool PoolOnLoad;
    public bool dialogWidget;   //This is a dialog type widget
}
