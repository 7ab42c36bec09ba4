/*
 * Holds the display names of artifacts in eleven language columns, built the same way as the
 * ability table. A row class exposes columns by name, index or indexer, and a lazily created
 * singleton's constructor fills Rows in rowIds order. Lookups cast a rowIds value, or a name
 * parsed into one, to an int and read that position in Rows, so the enum, rowNames and the Add
 * calls must stay in the same order. The table has 11 rows, the first an all-empty Null row.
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
public class ArtifactDBRow : IGoogle2uRow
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
	/// __ID is not stored, and each column is trimmed at its ends only, so " Big Blue Box " would
	/// be kept as "Big Blue Box" with its inner spaces intact.
	/// </summary>
	public ArtifactDBRow(string __ID, string __English, string __Japanese, string __German, string __Spanish, string __Chinese, string __Italian, string __French, string __Korean, string __Portuguese, string __Russian, string __Manglish )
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
	/// Eleven columns, so valid indexes are 0 to 10.
	/// </summary>
	public int Length
	{
		get{ return 11; }
	}
	
	/// <summary>
	/// For example, row[0] returns the English name and row[11] returns string.Empty.
	/// </summary>
	public string this[int i]
	{
		get { return GetStringDataByIndex(i); }
	}
	
	/// <summary>
	/// An unknown or differently cased column name returns string.Empty. For the Null row every
	/// known name also returns string.Empty, so an empty result alone does not show whether the
	/// column exists.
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
	/// Index 0 is English and 10 is Manglish. Any other index leaves ret as string.Empty.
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
		// For the Null row this yields "{English : } {Japanese : } …" with empty texts and a
		// trailing space.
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

public sealed class ArtifactDB : IGoogle2uDB
{
	
	/// <summary>
	/// The keys are the enum-style IDs, not the display text. For example, "BigBlueBox" here
	/// corresponds to the name "Big Blue Box".
	/// </summary>
	public string[] rowNames = new string[] {
		"Null",
		"Potato",
		"IPM",
		"SbammuzStar",
		"OnzeOrb",
		"StemoPodBank",
		"MajoraJunoShield",
		"DezaRuu",
		"Crishinirite",
		"BambLostTeddy",
		"BigBlueBox"};
	
	public List<ArtifactDBRow> Rows = new List<ArtifactDBRow>();
	
	#region singleton code
	/// <summary>
	/// The first read builds the single ArtifactDB and its 11 rows through the nested holder; later
	/// reads return the same object.
	/// </summary>
	public static ArtifactDB Instance
	{
		get { return NestedArtifactDB.instance; }
	}
	private class NestedArtifactDB
	{
		static NestedArtifactDB() { }
		// explicit static constructor to tell C# compiler
		// not to mark type as beforefieldinit.
		internal static readonly ArtifactDB instance = new ArtifactDB();
	}
	#endregion

	private ArtifactDB()
	{
		// Position 0 equals default(rowIds), so an unassigned rowIds variable resolves to this
		// all-empty row rather than to a real artifact.
		Rows.Add(new ArtifactDBRow("Null" , "" , "" , "" , "" , "" , "" , "" , "" , "" , "" , ""));
		Rows.Add(new ArtifactDBRow("Potato" , "Super Potato" , "Super Potato" , "Super Potato" , "Super Potato" , "Super Potato" , "Super Potato" , "Super Potato" , "Super Potato" , "Super Potato" , "Super Potato" , "Super Potato"));
		Rows.Add(new ArtifactDBRow("IPM" , "IPM" , "IPM" , "IPM" , "IPM" , "IPM" , "IPM" , "IPM" , "IPM" , "IPM" , "IPM" , "IPM"));
		Rows.Add(new ArtifactDBRow("SbammuzStar" , "Sbammuz Star" , "Sbammuz Star" , "Sbammuz Star" , "Sbammuz Star" , "Sbammuz Star" , "Sbammuz Star" , "Sbammuz Star" , "Sbammuz Star" , "Sbammuz Star" , "Sbammuz Star" , "Sbammuz Star"));
		Rows.Add(new ArtifactDBRow("OnzeOrb" , "Onze Orb" , "Onze Orb" , "Onze Orb" , "Onze Orb" , "Onze Orb" , "Onze Orb" , "Onze Orb" , "Onze Orb" , "Onze Orb" , "Onze Orb" , "Onze Orb"));
		Rows.Add(new ArtifactDBRow("StemoPodBank" , "Stemo Pod Bank" , "Stemo Pod Bank" , "Stemo Pod Bank" , "Stemo Pod Bank" , "Stemo Pod Bank" , "Stemo Pod Bank" , "Stemo Pod Bank" , "Stemo Pod Bank" , "Stemo Pod Bank" , "Stemo Pod Bank" , "Stemo Pod Bank"));
		Rows.Add(new ArtifactDBRow("MajoraJunoShield" , "Majora Juno Shield" , "Majora Juno Shield" , "Majora Juno Shield" , "Majora Juno Shield" , "Majora Juno Shield" , "Majora Juno Shield" , "Majora Juno Shield" , "Majora Juno Shield" , "Majora Juno Shield" , "Majora Juno Shield" , "Majora Juno Shield"));
		Rows.Add(new ArtifactDBRow("DezaRuu" , "Deza Ruu" , "Deza Ruu" , "Deza Ruu" , "Deza Ruu" , "Deza Ruu" , "Deza Ruu" , "Deza Ruu" , "Deza Ruu" , "Deza Ruu" , "Deza Ruu" , "Deza Ruu"));
		Rows.Add(new ArtifactDBRow("Crishinirite" , "Crishinirite" , "Crishinirite" , "Crishinirite" , "Crishinirite" , "Crishinirite" , "Crishinirite" , "Crishinirite" , "Crishinirite" , "Crishinirite" , "Crishinirite" , "Crishinirite"));
		Rows.Add(new ArtifactDBRow("BambLostTeddy" , "Bamb Lost Teddy" , "Bamb Lost Teddy" , "Bamb Lost Teddy" , "Bamb Lost Teddy" , "Bamb Lost Teddy" , "Bamb Lost Teddy" , "Bamb Lost Teddy" , "Bamb Lost Teddy" , "Bamb Lost Teddy" , "Bamb Lost Teddy" , "Bamb Lost Teddy"));
		Rows.Add(new ArtifactDBRow("BigBlueBox" , "Big Blue Box" , "Big Blue Box" , "Big Blue Box" , "Big Blue Box" , "Big Blue Box" , "Big Blue Box" , "Big Blue Box" , "Big Blue Box" , "Big Blue Box" , "Big Blue Box" , "Big Blue Box"));
	}

	/// <summary>
	/// The name must match a rowIds member exactly. "BigBlueBox" works, but the display text "Big
	/// Blue Box" throws ArgumentException, which is logged, and null is returned.
	/// </summary>
	public IGoogle2uRow GetGenRow(string in_RowString)
	{
		IGoogle2uRow row = null;
		try {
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
			row = Rows[(int)in_RowID];
		} catch (System.Collections.Generic.KeyNotFoundException e){
			Debug.LogError(in_RowID + " not found: " + e.Message);
		}
		return row;
	}

	/// <summary>
	/// Casts the enum straight to a Rows position. For example, rowIds.Potato (1) returns the row
	/// whose columns hold "Super Potato".
	/// </summary>
	public ArtifactDBRow GetRow(rowIds in_RowID)
	{
		ArtifactDBRow row = null;
		try {
			row = Rows[(int)in_RowID];
		} catch (System.Collections.Generic.KeyNotFoundException e){
			Debug.LogError(in_RowID + " not found: " + e.Message);
		}
		return row;
	}
	
	public ArtifactDBRow GetRow(string in_RowString)
	{
		ArtifactDBRow row = null;
		try {
			row = Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)];
		} catch (System.ArgumentException) {
			Debug.LogError(in_RowString +  " is not a member of the rowIds enumeration.");
		}
		return row;
	}

	
	#region Enums
	/// <summary>
	/// Values run implicitly from 0 (Null) to 10 (BigBlueBox) and must keep the order of the
	/// constructor's Add calls.
	/// </summary>
	public enum rowIds
	{ 
		Null,
		Potato,
		IPM,
		SbammuzStar,
		OnzeOrb,
		StemoPodBank,
		MajoraJunoShield,
		DezaRuu,
		Crishinirite,
		BambLostTeddy,
		BigBlueBox
	}
	#endregion
	

}
}
