using System.Collections.Generic;

public static class ListExtensions
{
    /// <summary>
    /// Index of the element in the list, -1 when it is absent.
    /// </summary>
    public static int GetElementIndex<T>(this List<T> list, T element)
    {
        return list.IndexOf(element);
    }
}
