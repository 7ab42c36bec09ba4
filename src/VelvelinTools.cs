/*
 * Small helpers shared by the game's scripts.
 */
using System.Collections.Generic;
using UnityEngine;

public static class VelvelinTools
{
    /// <summary>
    /// Grows the list with default values, or cuts it from the end, until it holds size items.
    /// For example an artifact level list of 2 resized to 5 gets three 0 levels.
    /// </summary>
    public static void ResizeList<T>(List<T> list, int size)
    {
        if (size < 0)
        {
            size = 0;
        }
        if (list.Count > size)
        {
            list.RemoveRange(size, list.Count - size);
        }
        while (list.Count < size)
        {
            list.Add(default(T));
        }
    }

    /// <summary>
    /// Puts the object and every object under it on the layer.
    /// </summary>
    public static void SetLayerRecursively(GameObject gameObject, int layer)
    {
        gameObject.layer = layer;
        foreach (Transform child in gameObject.transform)
        {
            SetLayerRecursively(child.gameObject, layer);
        }
    }
}
