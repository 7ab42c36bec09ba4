/*
 * Wraps a PurchasableData list so that JsonUtility can deserialize the event item list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public struct PurchasableDataContainer
{
    public List<PurchasableData> list;

    public PurchasableDataContainer(bool initList)
    {
        list = new List<PurchasableData>();
    }
}
