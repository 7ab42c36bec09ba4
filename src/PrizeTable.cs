/*
 * Serializable prize rows giving coin, crystal and medal amounts per rank, grouped into a list.
 */
using System.Collections.Generic;

[System.Serializable]
public struct PrizeData
{
	public int rankDescription;
	public int hexCoin;
	public int hexCrystal;
	public int medal;
}

[System.Serializable]
public struct PrizeTableDataList
{
	public List<PrizeData> prizes;
}
