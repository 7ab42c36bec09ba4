/*
 * Lists twenty-two named super entries, from None to TimeBreak, as rows of eleven language texts
 * held by one lazily created SuperDB. The constructor appends rows in the order of the nested
 * rowIds enumeration. Each lookup converts a rowIds value, or a key parsed into one, to an int and
 * reads that slot of Rows. Display texts split the compact keys into words, for example ArmorBreak
 * becomes "Armor Break". SuperDBRow keeps the trimmed texts and serves them by column name, by
 * column index, or joined into one string.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Web;
using System.Collections.Generic;
using System.Text;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;


namespace Google2u {
[Serializable]
public class SuperDBRow : IGoogle2uRow
{
	/// <summary>
	/// Field order defines the column indices used by GetStringDataByIndex, _English 0 through
	/// _Manglish 10.
	/// </summary>
	public string _English;
	public string _Japanese;
	public string _German;
	public string _Spanish;
	public string _Chinese;
	public string _Italian;
	public string _French;
	public string _Korean;
	public string _Portuguese;
	public string _Russian;
	public string _Manglish;
	
	/// <summary>
	/// The key in __ID is dropped, so only the row's position in Rows ties it to a rowIds value.
	/// Surrounding whitespace is removed from every text, and a null text would throw at Trim.
	/// </summary>
	public SuperDBRow(string __ID, string __English, string __Japanese, string __German, string __Spanish, string __Chinese, string __Italian, string __French, string __Korean, string __Portuguese, string __Russian, string __Manglish )
	{
		_English= __English.Trim();
		_Japanese= __Japanese.Trim();
		_German= __German.Trim();
		_Spanish= __Spanish.Trim();
		_Chinese= __Chinese.Trim();
		_Italian= __Italian.Trim();
		_French= __French.Trim();
		_Korean= __Korean.Trim();
		_Portuguese= __Portuguese.Trim();
		_Russian= __Russian.Trim();
		_Manglish= __Manglish.Trim();
	}
	
	public int Length
	{
		// Always 11, the count of text columns, so a loop from 0 to Length - 1 reaches every
		// column through the indexer.
		get{ return 11; }
	}
	
	public string this[int i]
	{
		// Forwards to GetStringDataByIndex without a bounds check of its own; out-of-range indices
		// return string.Empty.
		get { return GetStringDataByIndex(i); }
	}
	
	public string GetStringData(string colID)
	{
		string ret = string.Empty;
		
		// Names are exact and case-sensitive: "French" returns _French, and anything unmatched
		// returns string.Empty.
		switch(colID)
		{
			case ("English"): ret = _English.ToString(); break;
			case ("Japanese"): ret = _Japanese.ToString(); break;
			case ("German"): ret = _German.ToString(); break;
			case ("Spanish"): ret = _Spanish.ToString(); break;
			case ("Chinese"): ret = _Chinese.ToString(); break;
			case ("Italian"): ret = _Italian.ToString(); break;
			case ("French"): ret = _French.ToString(); break;
			case ("Korean"): ret = _Korean.ToString(); break;
			case ("Portuguese"): ret = _Portuguese.ToString(); break;
			case ("Russian"): ret = _Russian.ToString(); break;
			case ("Manglish"): ret = _Manglish.ToString(); break;
		}
				
		return ret;
	}

	public string GetStringDataByIndex(int index)
	{
		string ret = string.Empty;
		
		switch(index)
		{
			case (0): ret = _English.ToString(); break;
			case (1): ret = _Japanese.ToString(); break;
			case (2): ret = _German.ToString(); break;
			case (3): ret = _Spanish.ToString(); break;
			case (4): ret = _Chinese.ToString(); break;
			case (5): ret = _Italian.ToString(); break;
			case (6): ret = _French.ToString(); break;
			case (7): ret = _Korean.ToString(); break;
			case (8): ret = _Portuguese.ToString(); break;
			case (9): ret = _Russian.ToString(); break;
			case (10): ret = _Manglish.ToString(); break;
		}
		
		return ret;
	}
		
	// little convenience thing
	public override string ToString()
	{
		// For the MaxHpUp row each piece reads like "{English : Max HP Up} ".
		System.Text.StringBuilder sb = new System.Text.StringBuilder ();
		sb.Append ("{English : " + _English.ToString() + "} ");
		sb.Append ("{Japanese : " + _Japanese.ToString() + "} ");
		sb.Append ("{German : " + _German.ToString() + "} ");
		sb.Append ("{Spanish : " + _Spanish.ToString() + "} ");
		sb.Append ("{Chinese : " + _Chinese.ToString() + "} ");
		sb.Append ("{Italian : " + _Italian.ToString() + "} ");
		sb.Append ("{French : " + _French.ToString() + "} ");
		sb.Append ("{Korean : " + _Korean.ToString() + "} ");
		sb.Append ("{Portuguese : " + _Portuguese.ToString() + "} ");
		sb.Append ("{Russian : " + _Russian.ToString() + "} ");
		sb.Append ("{Manglish : " + _Manglish.ToString() + "} ");
		return sb.ToString ();
	}
}

public sealed class SuperDB : IGoogle2uDB
{
	
	/// <summary>
	/// Same names and order as rowIds, 22 entries with "None" first.
	/// </summary>
	public string[] rowNames = new string[] {
		"None",
		"ArmorBreak",
		"BigShot",
		"Chaos",
		"ClearBlocks",
		"Curse",
		"ExtraShot",
		"FullHeal",
		"Hack1337",
		"Heal",
		"HighNoon",
		"LetsDance",
		"MaxHpUp",
		"MultiCast",
		"NegatronBomb",
		"Pandemic",
		"RocketSwarm",
		"Scanner",
		"Shield",
		"Shockwave",
		"SuperTeam",
		"TimeBreak"};
	
	/// <summary>
	/// Slot n holds the row for rowIds value n, so Rows[8] is Hack1337.
	/// </summary>
	public List<SuperDBRow> Rows = new List<SuperDBRow>();
	
	#region singleton code
	public static SuperDB Instance
	{
		get { return NestedSuperDB.instance; }
	}
	/// <summary>
	/// The explicit static constructor keeps the nested type from being initialised early, so
	/// SuperDB and its rows are built on the first read of Instance and reused afterwards.
	/// </summary>
	private class NestedSuperDB
	{
		static NestedSuperDB() { }
		// explicit static constructor to tell C# compiler
		// not to mark type as beforefieldinit.
		internal static readonly SuperDB instance = new SuperDB();
	}
	#endregion

	private SuperDB()
	{
		// Index 0 is None, a real row whose text is "None", so rowIds.None resolves like any other
		// member.
		Rows.Add(new SuperDBRow("None" , "None" , "None" , "None" , "None" , "None" , "None" , "None" , "None" , "None" , "None" , "None"));
		Rows.Add(new SuperDBRow("ArmorBreak" , "Armor Break" , "Armor Break" , "Armor Break" , "Armor Break" , "Armor Break" , "Armor Break" , "Armor Break" , "Armor Break" , "Armor Break" , "Armor Break" , "Armor Break"));
		Rows.Add(new SuperDBRow("BigShot" , "Big Shot" , "Big Shot" , "Big Shot" , "Big Shot" , "Big Shot" , "Big Shot" , "Big Shot" , "Big Shot" , "Big Shot" , "Big Shot" , "Big Shot"));
		Rows.Add(new SuperDBRow("Chaos" , "Chaos" , "Chaos" , "Chaos" , "Chaos" , "Chaos" , "Chaos" , "Chaos" , "Chaos" , "Chaos" , "Chaos" , "Chaos"));
		Rows.Add(new SuperDBRow("ClearBlocks" , "Clear Blocks" , "Clear Blocks" , "Clear Blocks" , "Clear Blocks" , "Clear Blocks" , "Clear Blocks" , "Clear Blocks" , "Clear Blocks" , "Clear Blocks" , "Clear Blocks" , "Clear Blocks"));
		Rows.Add(new SuperDBRow("Curse" , "Curse" , "Curse" , "Curse" , "Curse" , "Curse" , "Curse" , "Curse" , "Curse" , "Curse" , "Curse" , "Curse"));
		Rows.Add(new SuperDBRow("ExtraShot" , "Extra Shot" , "Extra Shot" , "Extra Shot" , "Extra Shot" , "Extra Shot" , "Extra Shot" , "Extra Shot" , "Extra Shot" , "Extra Shot" , "Extra Shot" , "Extra Shot"));
		Rows.Add(new SuperDBRow("FullHeal" , "Full Heal" , "Full Heal" , "Full Heal" , "Full Heal" , "Full Heal" , "Full Heal" , "Full Heal" , "Full Heal" , "Full Heal" , "Full Heal" , "Full Heal"));
		// Digits stay in both key and text: the key Hack1337 yields "Hack 1337".
		Rows.Add(new SuperDBRow("Hack1337" , "Hack 1337" , "Hack 1337" , "Hack 1337" , "Hack 1337" , "Hack 1337" , "Hack 1337" , "Hack 1337" , "Hack 1337" , "Hack 1337" , "Hack 1337" , "Hack 1337"));
		Rows.Add(new SuperDBRow("Heal" , "Heal" , "Heal" , "Heal" , "Heal" , "Heal" , "Heal" , "Heal" , "Heal" , "Heal" , "Heal" , "Heal"));
		Rows.Add(new SuperDBRow("HighNoon" , "High Noon" , "High Noon" , "High Noon" , "High Noon" , "High Noon" , "High Noon" , "High Noon" , "High Noon" , "High Noon" , "High Noon" , "High Noon"));
		Rows.Add(new SuperDBRow("LetsDance" , "Lets Dance" , "Lets Dance" , "Lets Dance" , "Lets Dance" , "Lets Dance" , "Lets Dance" , "Lets Dance" , "Lets Dance" , "Lets Dance" , "Lets Dance" , "Lets Dance"));
		// Text is not derived mechanically from the key: MaxHpUp becomes "Max HP Up" with HP in
		// capitals.
		Rows.Add(new SuperDBRow("MaxHpUp" , "Max HP Up" , "Max HP Up" , "Max HP Up" , "Max HP Up" , "Max HP Up" , "Max HP Up" , "Max HP Up" , "Max HP Up" , "Max HP Up" , "Max HP Up" , "Max HP Up"));
		Rows.Add(new SuperDBRow("MultiCast" , "Multi Cast" , "Multi Cast" , "Multi Cast" , "Multi Cast" , "Multi Cast" , "Multi Cast" , "Multi Cast" , "Multi Cast" , "Multi Cast" , "Multi Cast" , "Multi Cast"));
		Rows.Add(new SuperDBRow("NegatronBomb" , "Negatron Bomb" , "Negatron Bomb" , "Negatron Bomb" , "Negatron Bomb" , "Negatron Bomb" , "Negatron Bomb" , "Negatron Bomb" , "Negatron Bomb" , "Negatron Bomb" , "Negatron Bomb" , "Negatron Bomb"));
		Rows.Add(new SuperDBRow("Pandemic" , "Pandemic" , "Pandemic" , "Pandemic" , "Pandemic" , "Pandemic" , "Pandemic" , "Pandemic" , "Pandemic" , "Pandemic" , "Pandemic" , "Pandemic"));
		Rows.Add(new SuperDBRow("RocketSwarm" , "Rocket Swarm" , "Rocket Swarm" , "Rocket Swarm" , "Rocket Swarm" , "Rocket Swarm" , "Rocket Swarm" , "Rocket Swarm" , "Rocket Swarm" , "Rocket Swarm" , "Rocket Swarm" , "Rocket Swarm"));
		Rows.Add(new SuperDBRow("Scanner" , "Scanner" , "Scanner" , "Scanner" , "Scanner" , "Scanner" , "Scanner" , "Scanner" , "Scanner" , "Scanner" , "Scanner" , "Scanner"));
		Rows.Add(new SuperDBRow("Shield" , "Shield" , "Shield" , "Shield" , "Shield" , "Shield" , "Shield" , "Shield" , "Shield" , "Shield" , "Shield" , "Shield"));
		Rows.Add(new SuperDBRow("Shockwave" , "Shockwave" , "Shockwave" , "Shockwave" , "Shockwave" , "Shockwave" , "Shockwave" , "Shockwave" , "Shockwave" , "Shockwave" , "Shockwave" , "Shockwave"));
		Rows.Add(new SuperDBRow("SuperTeam" , "Super Team" , "Super Team" , "Super Team" , "Super Team" , "Super Team" , "Super Team" , "Super Team" , "Super Team" , "Super Team" , "Super Team" , "Super Team"));
		Rows.Add(new SuperDBRow("TimeBreak" , "Time Break" , "Time Break" , "Time Break" , "Time Break" , "Time Break" , "Time Break" , "Time Break" , "Time Break" , "Time Break" , "Time Break" , "Time Break"));
	}

	public IGoogle2uRow GetGenRow(string in_RowString)
	{
		IGoogle2uRow row = null;
		try {
			// Example: "Heal" parses to 9 and returns Rows[9], while "heal" or "Heals" throws
			// ArgumentException, is logged, and yields null. A null key or a numeric string beyond
			// 21 also ends in an ArgumentException subclass and the same log.
			row = Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)];
		} catch (System.ArgumentException) {
			Debug.LogError(in_RowString +  " is not a member of the rowIds enumeration.");
		}
		return row;
	}


	public IGoogle2uRow GetGenRow(rowIds in_RowID)
	{
		IGoogle2uRow row = null;
		try {
			// The cast maps rowIds.TimeBreak (21) straight to the last row.
			row = Rows[(int)in_RowID];
		} catch (System.Collections.Generic.KeyNotFoundException e){
			Debug.LogError(in_RowID + " not found: " + e.Message);
		}
		return row;
	}

	public SuperDBRow GetRow(rowIds in_RowID)
	{
		// Concrete-type version of GetGenRow(rowIds).
		SuperDBRow row = null;
		try {
			row = Rows[(int)in_RowID];
		} catch (System.Collections.Generic.KeyNotFoundException e){
			Debug.LogError(in_RowID + " not found: " + e.Message);
		}
		return row;
	}
	
	public SuperDBRow GetRow(string in_RowString)
	{
		SuperDBRow row = null;
		try {
			// Concrete-type version of GetGenRow(string), with the same parsing and failure
			// handling.
			row = Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)];
		} catch (System.ArgumentException) {
			Debug.LogError(in_RowString +  " is not a member of the rowIds enumeration.");
		}
		return row;
	}

	
	#region Enums
	/// <summary>
	/// Implicit values None = 0 to TimeBreak = 21 serve as Rows indices, so this list, rowNames and
	/// the Rows.Add sequence must keep one order.
	/// </summary>
	public enum rowIds
	{ 
		None,
		ArmorBreak,
		BigShot,
		Chaos,
		ClearBlocks,
		Curse,
		ExtraShot,
		FullHeal,
		Hack1337,
		Heal,
		HighNoon,
		LetsDance,
		MaxHpUp,
		MultiCast,
		NegatronBomb,
		Pandemic,
		RocketSwarm,
		Scanner,
		Shield,
		Shockwave,
		SuperTeam,
		TimeBreak
	}
	#endregion
	

}
}
