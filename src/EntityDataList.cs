/*
 * Serializable entity records with a name, level, quantity and unlock flag, plus a list wrapper
 * whose totals sum levels or quantities across all entries.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Entity {
	public string name;
	public int level;
	public int quantity;
	public bool unlocked;
}

[System.Serializable]
public class EntityDataList {
	public int transactions;
	public List<Entity> pList;

	/// <summary>
	/// Recomputed with a full loop on every read. An empty list gives 0, and a null list makes the
	/// getter throw.
	/// </summary>
	public int totalLevels 
	{
		get {
			int totalLevel = 0;
			for (int i = 0; i < pList.Count; i++) {
				totalLevel += pList [i].level; 
			}
			return totalLevel;
		}
	}

	public int totalQuantities{
		get {
			int totalQuantity = 0;
			for (int i = 0; i < pList.Count; i++) {
				totalQuantity += pList [i].quantity;
			}
			return totalQuantity;
		}
	}
}
