/*
 * Serializable artifact data. ArtifactStats holds an unlock cost, a use limit, lists of power
 * values and of hex coin, medal and two loot costs, and base-plus-increment values for the same
 * quantities. ArtifactSaveData keeps transactions, levels and the selected artifact.
 */
using System;
using System.Collections.Generic;

[System.Serializable]
public struct ArtifactSaveData
{
    public int transactions;
    public List<int> levels;
    public int selectedArtifact;
}

[System.Serializable]
public struct ArtifactStats
{
    public int unlockCost;

    public List<float> power;
    public List<Loot> loot0;
    public List<int> loot0Cost;
    public List<Loot> loot1;
    public List<int> loot1Cost;
    public List<int> hexCoinCost;

    public List<int> medalsCost;

    public Google2u.ArtifactDB.rowIds artifactName;
    public Google2u.ArtifactInfoDB.rowIds artifactInfo;
    public int useLimit;
    public float basePower;
    public float powerIncrement;
    public int baseHexCost;
    public int hexCostIncrement;
    public int baseMedalCost;
    public int medalCostIncrement;

    public int baseLoot0Cost;
    public int loot0CostIncrement;

    public int baseLoot1Cost;
    public int loot1CostIncrement;
}
