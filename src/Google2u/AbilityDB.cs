/*
 * Holds a fixed table of ability display names, one row per ability with eleven language columns,
 * and lets callers fetch a row by enum value or by the enum member's name. The single AbilityDB
 * instance fills Rows in its constructor. Every lookup turns its key into an int and uses it as a
 * position in Rows, so rowIds, rowNames and the order of the Rows.Add calls must stay in step. A
 * row then returns one column either by column name or by position 0 to 10, and both column
 * lookups give an empty string for an unknown key instead of throwing. Row lookups that fail to
 * parse a name log through Debug.LogError and return null.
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
/// <summary>
/// One ability's text in eleven language columns; the columns are public fields, so they can be
/// read directly as well as through the name and index lookups below.
/// </summary>
[Serializable]
public class AbilityDBRow : IGoogle2uRow
{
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
	/// Every column argument is trimmed before it is stored, so leading or trailing spaces in the
	/// table data never reach callers; a null column argument makes Trim throw and the row is not
	/// built.
	/// </summary>
	public AbilityDBRow(string __ID, string __English, string __Japanese, string __German, string __Spanish, string __Chinese, string __Italian, string __French, string __Korean, string __Portuguese, string __Russian, string __Manglish )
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
	
	/// <summary>
	/// Column count reported through IGoogle2uRow; it matches the eleven cases in
	/// GetStringDataByIndex, so valid indexes run from 0 to Length - 1.
	/// </summary>
	public int Length
	{
		get{ return 11; }
	}
	
	/// <summary>
	/// Read-only positional access that defers to GetStringDataByIndex, so row[4] yields the
	/// Chinese text and row[11] yields an empty string rather than an exception.
	/// </summary>
	public string this[int i]
	{
		get { return GetStringDataByIndex(i); }
	}
	
	/// <summary>
	/// Maps a column header name to its field; matching is exact and case-sensitive, so "english"
	/// or an unknown header falls through every case and returns the empty string set below.
	/// </summary>
	public string GetStringData(string colID)
	{
		string ret = string.Empty;
		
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

	/// <summary>
	/// Positional twin of GetStringData; the case numbers follow the order of the fields and of the
	/// header names, so index 0 is English and 10 is Manglish. Any index outside 0 to 10, negative
	/// ones included, returns the empty string.
	/// </summary>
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
		// Builds a one-line debug string with each column written as {Name : value} plus a
		// trailing space, in column order.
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

/// <summary>
/// Lookup table of all abilities; its constructor is private, so the only instance is the one
/// reached through Instance.
/// </summary>
public sealed class AbilityDB : IGoogle2uDB
{
	
	/// <summary>
	/// Row keys in the same order as rowIds and the constructor's Rows.Add calls, so rowNames[i]
	/// names the row at Rows[i].
	/// </summary>
	public string[] rowNames = new string[] {
		"ACIDPROOF",
		"ACIDRESIST",
		"ANTIBIOTICS",
		"ANTIVIRUS",
		"ATTACKUP",
		"BATTLETHEME",
		"BOUNCER",
		"BURNPROOF",
		"BURNRESIST",
		"CHEERLEADER",
		"CRITICALHIT",
		"CRYOPROOF",
		"CRYORESIST",
		"DECAYRESIST",
		"EBOMB",
		"EXTRABOOM",
		"EXTRALIFE",
		"FREEFLOW",
		"HACKRESIST",
		"LEGION",
		"LOOTER",
		"MAINTENANCE",
		"MARKSMAN",
		"MAXHPUP",
		"MINISHIELD",
		"PANICRESIST",
		"PARTNER",
		"REBEL",
		"SHOCKPROOF",
		"SHOCKRESIST",
		"STASISRESIST",
		"SUPERCHARGER",
		"SUPERHERO",
		"SUPPLIER",
		"TOUGHGUY",
		"TRANQUILITY",
		"VAMPIRIC"};
	
	/// <summary>
	/// Filled once by the private constructor; lookups index it by enum value, so inserting,
	/// removing or reordering entries here changes which row each rowIds member returns.
	/// </summary>
	public List<AbilityDBRow> Rows = new List<AbilityDBRow>();
	
	#region singleton code
	/// <summary>
	/// Every read returns the same object, built the first time NestedAbilityDB is touched.
	/// </summary>
	public static AbilityDB Instance
	{
		get { return NestedAbilityDB.instance; }
	}
	/// <summary>
	/// Holding the instance in a nested class delays building the table until Instance is first
	/// read; the runtime runs a type initializer once, so concurrent first reads still share one
	/// AbilityDB and one Rows list.
	/// </summary>
	private class NestedAbilityDB
	{
		static NestedAbilityDB() { }
		// explicit static constructor to tell C# compiler
		// not to mark type as beforefieldinit.
		internal static readonly AbilityDB instance = new AbilityDB();
	}
	#endregion

	/// <summary>
	/// Adds the 37 rows in rowIds order; the first argument of each call is the row key and the
	/// rest are the eleven columns in field order, and each row here repeats the same text in every
	/// column.
	/// </summary>
	private AbilityDB()
	{
		Rows.Add(new AbilityDBRow("ACIDPROOF" , "Acid Proof" , "Acid Proof" , "Acid Proof" , "Acid Proof" , "Acid Proof" , "Acid Proof" , "Acid Proof" , "Acid Proof" , "Acid Proof" , "Acid Proof" , "Acid Proof"));
		Rows.Add(new AbilityDBRow("ACIDRESIST" , "Acid Resist" , "Acid Resist" , "Acid Resist" , "Acid Resist" , "Acid Resist" , "Acid Resist" , "Acid Resist" , "Acid Resist" , "Acid Resist" , "Acid Resist" , "Acid Resist"));
		Rows.Add(new AbilityDBRow("ANTIBIOTICS" , "Antibiotics" , "Antibiotics" , "Antibiotics" , "Antibiotics" , "Antibiotics" , "Antibiotics" , "Antibiotics" , "Antibiotics" , "Antibiotics" , "Antibiotics" , "Antibiotics"));
		Rows.Add(new AbilityDBRow("ANTIVIRUS" , "Antivirus" , "Antivirus" , "Antivirus" , "Antivirus" , "Antivirus" , "Antivirus" , "Antivirus" , "Antivirus" , "Antivirus" , "Antivirus" , "Antivirus"));
		Rows.Add(new AbilityDBRow("ATTACKUP" , "Attack Up" , "Attack Up" , "Attack Up" , "Attack Up" , "Attack Up" , "Attack Up" , "Attack Up" , "Attack Up" , "Attack Up" , "Attack Up" , "Attack Up"));
		Rows.Add(new AbilityDBRow("BATTLETHEME" , "Battle Theme" , "Battle Theme" , "Battle Theme" , "Battle Theme" , "Battle Theme" , "Battle Theme" , "Battle Theme" , "Battle Theme" , "Battle Theme" , "Battle Theme" , "Battle Theme"));
		Rows.Add(new AbilityDBRow("BOUNCER" , "Bouncer" , "Bouncer" , "Bouncer" , "Bouncer" , "Bouncer" , "Bouncer" , "Bouncer" , "Bouncer" , "Bouncer" , "Bouncer" , "Bouncer"));
		Rows.Add(new AbilityDBRow("BURNPROOF" , "Burn Proof" , "Burn Proof" , "Burn Proof" , "Burn Proof" , "Burn Proof" , "Burn Proof" , "Burn Proof" , "Burn Proof" , "Burn Proof" , "Burn Proof" , "Burn Proof"));
		Rows.Add(new AbilityDBRow("BURNRESIST" , "Burn Resist" , "Burn Resist" , "Burn Resist" , "Burn Resist" , "Burn Resist" , "Burn Resist" , "Burn Resist" , "Burn Resist" , "Burn Resist" , "Burn Resist" , "Burn Resist"));
		Rows.Add(new AbilityDBRow("CHEERLEADER" , "Cheerleader" , "Cheerleader" , "Cheerleader" , "Cheerleader" , "Cheerleader" , "Cheerleader" , "Cheerleader" , "Cheerleader" , "Cheerleader" , "Cheerleader" , "Cheerleader"));
		Rows.Add(new AbilityDBRow("CRITICALHIT" , "Critical Hit" , "Critical Hit" , "Critical Hit" , "Critical Hit" , "Critical Hit" , "Critical Hit" , "Critical Hit" , "Critical Hit" , "Critical Hit" , "Critical Hit" , "Critical Hit"));
		Rows.Add(new AbilityDBRow("CRYOPROOF" , "Cryo Proof" , "Cryo Proof" , "Cryo Proof" , "Cryo Proof" , "Cryo Proof" , "Cryo Proof" , "Cryo Proof" , "Cryo Proof" , "Cryo Proof" , "Cryo Proof" , "Cryo Proof"));
		Rows.Add(new AbilityDBRow("CRYORESIST" , "Cryo Resist" , "Cryo Resist" , "Cryo Resist" , "Cryo Resist" , "Cryo Resist" , "Cryo Resist" , "Cryo Resist" , "Cryo Resist" , "Cryo Resist" , "Cryo Resist" , "Cryo Resist"));
		Rows.Add(new AbilityDBRow("DECAYRESIST" , "Decay Resist" , "Decay Resist" , "Decay Resist" , "Decay Resist" , "Decay Resist" , "Decay Resist" , "Decay Resist" , "Decay Resist" , "Decay Resist" , "Decay Resist" , "Decay Resist"));
		Rows.Add(new AbilityDBRow("EBOMB" , "E-Bomb" , "E-Bomb" , "E-Bomb" , "E-Bomb" , "E-Bomb" , "E-Bomb" , "E-Bomb" , "E-Bomb" , "E-Bomb" , "E-Bomb" , "E-Bomb"));
		Rows.Add(new AbilityDBRow("EXTRABOOM" , "Extra Boom" , "Extra Boom" , "Extra Boom" , "Extra Boom" , "Extra Boom" , "Extra Boom" , "Extra Boom" , "Extra Boom" , "Extra Boom" , "Extra Boom" , "Extra Boom"));
		Rows.Add(new AbilityDBRow("EXTRALIFE" , "Extra Life" , "Extra Life" , "Extra Life" , "Extra Life" , "Extra Life" , "Extra Life" , "Extra Life" , "Extra Life" , "Extra Life" , "Extra Life" , "Extra Life"));
		Rows.Add(new AbilityDBRow("FREEFLOW" , "Free Flow" , "Free Flow" , "Free Flow" , "Free Flow" , "Free Flow" , "Free Flow" , "Free Flow" , "Free Flow" , "Free Flow" , "Free Flow" , "Free Flow"));
		Rows.Add(new AbilityDBRow("HACKRESIST" , "Hack Resist" , "Hack Resist" , "Hack Resist" , "Hack Resist" , "Hack Resist" , "Hack Resist" , "Hack Resist" , "Hack Resist" , "Hack Resist" , "Hack Resist" , "Hack Resist"));
		Rows.Add(new AbilityDBRow("LEGION" , "Legion" , "Legion" , "Legion" , "Legion" , "Legion" , "Legion" , "Legion" , "Legion" , "Legion" , "Legion" , "Legion"));
		Rows.Add(new AbilityDBRow("LOOTER" , "Looter" , "Looter" , "Looter" , "Looter" , "Looter" , "Looter" , "Looter" , "Looter" , "Looter" , "Looter" , "Looter"));
		Rows.Add(new AbilityDBRow("MAINTENANCE" , "Maintenance" , "Maintenance" , "Maintenance" , "Maintenance" , "Maintenance" , "Maintenance" , "Maintenance" , "Maintenance" , "Maintenance" , "Maintenance" , "Maintenance"));
		Rows.Add(new AbilityDBRow("MARKSMAN" , "Marksman" , "Marksman" , "Marksman" , "Marksman" , "Marksman" , "Marksman" , "Marksman" , "Marksman" , "Marksman" , "Marksman" , "Marksman"));
		Rows.Add(new AbilityDBRow("MAXHPUP" , "Max HP Up" , "Max HP Up" , "Max HP Up" , "Max HP Up" , "Max HP Up" , "Max HP Up" , "Max HP Up" , "Max HP Up" , "Max HP Up" , "Max HP Up" , "Max HP Up"));
		Rows.Add(new AbilityDBRow("MINISHIELD" , "Mini Shield" , "Mini Shield" , "Mini Shield" , "Mini Shield" , "Mini Shield" , "Mini Shield" , "Mini Shield" , "Mini Shield" , "Mini Shield" , "Mini Shield" , "Mini Shield"));
		Rows.Add(new AbilityDBRow("PANICRESIST" , "Panic Resist" , "Panic Resist" , "Panic Resist" , "Panic Resist" , "Panic Resist" , "Panic Resist" , "Panic Resist" , "Panic Resist" , "Panic Resist" , "Panic Resist" , "Panic Resist"));
		Rows.Add(new AbilityDBRow("PARTNER" , "Partner" , "Partner" , "Partner" , "Partner" , "Partner" , "Partner" , "Partner" , "Partner" , "Partner" , "Partner" , "Partner"));
		Rows.Add(new AbilityDBRow("REBEL" , "Rebel" , "Rebel" , "Rebel" , "Rebel" , "Rebel" , "Rebel" , "Rebel" , "Rebel" , "Rebel" , "Rebel" , "Rebel"));
		Rows.Add(new AbilityDBRow("SHOCKPROOF" , "Shock Proof" , "Shock Proof" , "Shock Proof" , "Shock Proof" , "Shock Proof" , "Shock Proof" , "Shock Proof" , "Shock Proof" , "Shock Proof" , "Shock Proof" , "Shock Proof"));
		Rows.Add(new AbilityDBRow("SHOCKRESIST" , "Shock Resist" , "Shock Resist" , "Shock Resist" , "Shock Resist" , "Shock Resist" , "Shock Resist" , "Shock Resist" , "Shock Resist" , "Shock Resist" , "Shock Resist" , "Shock Resist"));
		Rows.Add(new AbilityDBRow("STASISRESIST" , "Stasis Resist" , "Stasis Resist" , "Stasis Resist" , "Stasis Resist" , "Stasis Resist" , "Stasis Resist" , "Stasis Resist" , "Stasis Resist" , "Stasis Resist" , "Stasis Resist" , "Stasis Resist"));
		Rows.Add(new AbilityDBRow("SUPERCHARGER" , "Supercharger" , "Supercharger" , "Supercharger" , "Supercharger" , "Supercharger" , "Supercharger" , "Supercharger" , "Supercharger" , "Supercharger" , "Supercharger" , "Supercharger"));
		Rows.Add(new AbilityDBRow("SUPERHERO" , "Superhero" , "Superhero" , "Superhero" , "Superhero" , "Superhero" , "Superhero" , "Superhero" , "Superhero" , "Superhero" , "Superhero" , "Superhero"));
		Rows.Add(new AbilityDBRow("SUPPLIER" , "Supplier" , "Supplier" , "Supplier" , "Supplier" , "Supplier" , "Supplier" , "Supplier" , "Supplier" , "Supplier" , "Supplier" , "Supplier"));
		Rows.Add(new AbilityDBRow("TOUGHGUY" , "Tough Guy" , "Tough Guy" , "Tough Guy" , "Tough Guy" , "Tough Guy" , "Tough Guy" , "Tough Guy" , "Tough Guy" , "Tough Guy" , "Tough Guy" , "Tough Guy"));
		Rows.Add(new AbilityDBRow("TRANQUILITY" , "Tranquility" , "Tranquility" , "Tranquility" , "Tranquility" , "Tranquility" , "Tranquility" , "Tranquility" , "Tranquility" , "Tranquility" , "Tranquility" , "Tranquility"));
		Rows.Add(new AbilityDBRow("VAMPIRIC" , "Vampiric" , "Vampiric" , "Vampiric" , "Vampiric" , "Vampiric" , "Vampiric" , "Vampiric" , "Vampiric" , "Vampiric" , "Vampiric" , "Vampiric"));
	}

	/// <summary>
	/// Resolves a row by the enum member's name, for example "ATTACKUP" parses to 4 and returns
	/// Rows[4], the "Attack Up" row.
	/// </summary>
	public IGoogle2uRow GetGenRow(string in_RowString)
	{
		IGoogle2uRow row = null;
		try {
			// Enum.Parse is case-sensitive here and throws ArgumentException for an empty or
			// unknown name; a numeric string parses to that number, and if it lies past the end of
			// Rows the resulting ArgumentOutOfRangeException is also an ArgumentException, so both
			// cases land in the catch below.
			row = Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)];
		} catch (System.ArgumentException) {
			// After logging, the method returns the null it started with, so callers must check
			// the result before using it.
			Debug.LogError(in_RowString +  " is not a member of the rowIds enumeration.");
		}
		return row;
	}


	/// <summary>
	/// Enum-keyed overload returning the row through the interface; the value's underlying int is
	/// the list position, so rowIds.VAMPIRIC, which is 36, returns the last row.
	/// </summary>
	public IGoogle2uRow GetGenRow(rowIds in_RowID)
	{
		IGoogle2uRow row = null;
		try {
			row = Rows[(int)in_RowID];
		} catch (System.Collections.Generic.KeyNotFoundException e){
			Debug.LogError(in_RowID + " not found: " + e.Message);
		}
		return row;
	}

	/// <summary>
	/// Same lookup as the enum-keyed GetGenRow, but it returns the concrete AbilityDBRow so callers
	/// can read the language fields without a cast.
	/// </summary>
	public AbilityDBRow GetRow(rowIds in_RowID)
	{
		AbilityDBRow row = null;
		try {
			row = Rows[(int)in_RowID];
		} catch (System.Collections.Generic.KeyNotFoundException e){
			Debug.LogError(in_RowID + " not found: " + e.Message);
		}
		return row;
	}
	
	/// <summary>
	/// String-keyed version of GetRow with the same parsing and logging as the string GetGenRow; it
	/// returns null when the name does not parse.
	/// </summary>
	public AbilityDBRow GetRow(string in_RowString)
	{
		AbilityDBRow row = null;
		try {
			row = Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)];
		} catch (System.ArgumentException) {
			Debug.LogError(in_RowString +  " is not a member of the rowIds enumeration.");
		}
		return row;
	}

	
	#region Enums
	/// <summary>
	/// Member order defines each row's position in Rows, ACIDPROOF being 0 and VAMPIRIC 36, so a
	/// new ability needs its member, its rowNames entry and its Rows.Add call placed at the same
	/// position.
	/// </summary>
	public enum rowIds
	{ 
		ACIDPROOF,
		ACIDRESIST,
		ANTIBIOTICS,
		ANTIVIRUS,
		ATTACKUP,
		BATTLETHEME,
		BOUNCER,
		BURNPROOF,
		BURNRESIST,
		CHEERLEADER,
		CRITICALHIT,
		CRYOPROOF,
		CRYORESIST,
		DECAYRESIST,
		EBOMB,
		EXTRABOOM,
		EXTRALIFE,
		FREEFLOW,
		HACKRESIST,
		LEGION,
		LOOTER,
		MAINTENANCE,
		MARKSMAN,
		MAXHPUP,
		MINISHIELD,
		PANICRESIST,
		PARTNER,
		REBEL,
		SHOCKPROOF,
		SHOCKRESIST,
		STASISRESIST,
		SUPERCHARGER,
		SUPERHERO,
		SUPPLIER,
		TOUGHGUY,
		TRANQUILITY,
		VAMPIRIC
	}
	#endregion
	

}
}
