/*
 * Serializable containers for quick loot cooldowns: a transaction count and a list of entries,
 * each holding event times stored as strings.
 */
using UnityEngine;
using System.Collections.Generic;
using PlayFab.ClientModels;
using System;
using UnityEngine.U2D;
using Google2u;

[System.Serializable]
public class QuickLootTimeData {
	public int transactions;
	public List<QuickLootCooldown> quickLootCooldowns = new List<QuickLootCooldown>();
}

[System.Serializable]
public class QuickLootCooldown {
	public List<string> eventTime;
}
