using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// This is the repository for all the game's interactable gameobjects.
/// Only assets/prefabs that are represented here will be usable by the WidgetManager.
/// </summary>
public class WidgetDatabase : ScriptableObject
{
    [SerializeField]
    private List<WidgetData> database;    
	

    /// <summary>
    /// A newly created asset may have no serialized list yet, so create one before Add, Remove or
    /// COUNT touch it.
    /// </summary>
    void OnEnable()
    {
        if (database == null)
        {
            database = new List<WidgetData>();
        }
    }

    public void Add(WidgetData npc)
    {
        database.Add(npc);
    }

    public void Remove(WidgetData npc)
    {
        database.Remove(npc);
    }

    public void RemoveAt(int index)
    {
        database.RemoveAt(index);
    }

    public int COUNT
    {
       get { return database.Count; }
    }

    /// <summary>
    /// Index must be within 0 to COUNT minus one, or this throws.
    /// </summary>
    public WidgetData GameUI(int index)
    {
        return database.ElementAt(index);
    }

    public void SortAlphabeticallyAtoZ()
    {
        database.Sort(delegate(WidgetData x, WidgetData y)
        {
            // Sorts by the enum's name text, not its numeric value, using a culture-sensitive
            // compare.
            return string.Compare(x.Id.ToString(), y.Id.ToString());
        });
    }

    /// <summary>
    /// Returns the live list, so caller edits change the asset's data.
    /// </summary>
    public List<WidgetData> GetDatabase()
    {
        return database;
    }
}
