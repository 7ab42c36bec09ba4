/*
 * Serializable save record of per-tier levels for the life, boom and plasma tech branches, plus
 * the selected tier index in each.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

[Serializable]
public struct TechSaveData {
	public List<int> lifeTechLevels;
	public List<int> boomTechLevels;
	public List<int> plasmaTechLevels;

	public int selectedLifeTechTierIndex;
	public int selectedBoomTechTierIndex;
	public int selectedPlasmaTechTierIndex;

	/// <summary>
	/// Sums every level across all three lists on each read. For example, levels [1,2], [3] and []
	/// give 6. A null list makes the getter throw.
	/// </summary>
	public int totalProgress{
		get{
			int toReturn = 0;
			for (int i = 0; i < lifeTechLevels.Count; i++) {
				toReturn += lifeTechLevels [i];
			}

			for(int i = 0; i < boomTechLevels.Count; i++){
				toReturn += boomTechLevels [i];
			}

			for (int i = 0; i < plasmaTechLevels.Count; i++) {
				toReturn += plasmaTechLevels [i];
			}

			return toReturn;
		}
	}
}
