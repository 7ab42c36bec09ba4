/*
 * Serializable containers for quick loot rewards: a transaction count and a list of collections,
 * each holding its own list of Reward entries.
 */
using UnityEngine;
using System.Collections.Generic;
using PlayFab.ClientModels;
using System;
using UnityEngine.U2D;
using Google2u;

[System.Serializable]
public class QuickLootRewardData {
	public int transactions;
	public List<QuickLootRewardCollection> quickLootRewardCollection = new List<QuickLootRewardCollection>();
}

[System.Serializable]
public class QuickLootRewardCollection {
	public List<Reward> rewards;
}
