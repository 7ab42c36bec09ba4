/*
 * LootData pairs a loot type with an amount. LootDataList wraps a list of these plus a transaction
 * counter that save code raises on each write.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public struct LootData
{
    public Loot lootType;
    public int quantity;

    public LootData(Loot _lootType, int _quantity)
    {
        lootType = _lootType;
        quantity = _quantity;
    }
}

[Serializable]
public class LootDataList
{
    public int transactions;
    public List<LootData> list = new List<LootData>();
}
