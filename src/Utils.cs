using System.Collections.Generic;

/// <summary>
/// Small helpers shared by the car scripts
/// </summary>
public static class Utils
{
    /// <summary>
    /// Puts the item at the index, growing the list with empty entries as needed
    /// </summary>
    /// <param name="list"> list to put the item in</param>
    /// <param name="index"> position of the item</param>
    /// <param name="item"> item to put</param>
    public static void AddAt<T>(List<T> list, int index, T item)
    {
        while (list.Count <= index)
        {
            list.Add(default(T));
        }
        list[index] = item;
    }
}
