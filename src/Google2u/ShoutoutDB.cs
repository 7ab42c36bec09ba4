/*
 * Keeps twenty-four battle shout-out lines, one per character key, each with the same eleven
 * language columns, inside a single lazily built ShoutoutDB. The private constructor appends rows
 * in the exact order of the nested rowIds enumeration. Lookups turn a rowIds value, or a key
 * string parsed into one, into a plain list index. Row 0, keyed Null, holds empty text in every
 * column, and each other row holds its key followed by ", ready for battle!". ShoutoutDBRow trims
 * and stores the texts and returns them by column name, by position, or as a combined debug
 * string.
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
public class ShoutoutDBRow : IGoogle2uRow
{
	/// <summary>
	/// Declaration order fixes the positional columns: _English is index 0, _Korean 7, _Manglish
	/// 10.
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
	/// The first argument names the row but is discarded, so after construction the only link
	/// between a row and its key is its index in Rows. Trimming leaves the Null row's empty strings
	/// empty, and a null argument would fail at Trim with NullReferenceException.
	/// </summary>
	public ShoutoutDBRow(string __ID, string __English, string __Japanese, string __German, string __Spanish, string __Chinese, string __Italian, string __French, string __Korean, string __Portuguese, string __Russian, string __Manglish )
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
		// Constant 11, equal to the number of text fields and one more than the highest index
		// GetStringDataByIndex recognises.
		get{ return 11; }
	}
	
	public string this[int i]
	{
		// Read-only; row[7] is the Korean text, and any index outside 0 to 10 yields string.Empty.
		get { return GetStringDataByIndex(i); }
	}
	
	public string GetStringData(string colID)
	{
		string ret = string.Empty;
		
		// Column names compare exactly, so a typo or wrong case gives string.Empty without an
		// error. For the Null row every valid column also gives string.Empty, so an empty result
		// alone does not show which case occurred.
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
		
		// Each case maps one position to one field; every other int keeps the initial
		// string.Empty.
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
		// For the Buddy row the result starts "{English : Buddy, ready for battle!} " and repeats
		// the same text for the other ten columns.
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

public sealed class ShoutoutDB : IGoogle2uDB
{
	
	/// <summary>
	/// Mirrors the rowIds names in order, with "Null" at 0 and "Duane" at 23.
	/// </summary>
	public string[] rowNames = new string[] {
		"Null",
		"Buddy",
		"Chloe",
		"Sparky",
		"Boaris",
		"Cluck",
		"Bubbles",
		"Aura",
		"Fury",
		"Hurg",
		"Lucy",
		"Scorch",
		"Quad",
		"Scratch",
		"Steambot",
		"VirtuOS",
		"Flubbs",
		"Kurt",
		"Shade",
		"Ziggee",
		"Vicky",
		"MIDI",
		"Duke",
		"Duane"};
	
	/// <summary>
	/// List position equals the rowIds value; with 24 rows the valid indices are 0 to 23.
	/// </summary>
	public List<ShoutoutDBRow> Rows = new List<ShoutoutDBRow>();
	
	#region singleton code
	public static ShoutoutDB Instance
	{
		get { return NestedShoutoutDB.instance; }
	}
	/// <summary>
	/// Holding the instance in a nested class with an explicit static constructor defers building
	/// ShoutoutDB, and all 24 rows, until Instance is first read; the runtime runs that initializer
	/// once.
	/// </summary>
	private class NestedShoutoutDB
	{
		static NestedShoutoutDB() { }
		// explicit static constructor to tell C# compiler
		// not to mark type as beforefieldinit.
		internal static readonly ShoutoutDB instance = new ShoutoutDB();
	}
	#endregion

	private ShoutoutDB()
	{
		// Index 0 is a placeholder row keyed Null with empty text, so rowIds.Null still resolves
		// to a real row instead of falling outside the list.
		Rows.Add(new ShoutoutDBRow("Null" , "" , "" , "" , "" , "" , "" , "" , "" , "" , "" , ""));
		// From here on, each row's text is its key plus ", ready for battle!", identical across
		// all eleven language columns.
		Rows.Add(new ShoutoutDBRow("Buddy" , "Buddy, ready for battle!" , "Buddy, ready for battle!" , "Buddy, ready for battle!" , "Buddy, ready for battle!" , "Buddy, ready for battle!" , "Buddy, ready for battle!" , "Buddy, ready for battle!" , "Buddy, ready for battle!" , "Buddy, ready for battle!" , "Buddy, ready for battle!" , "Buddy, ready for battle!"));
		Rows.Add(new ShoutoutDBRow("Chloe" , "Chloe, ready for battle!" , "Chloe, ready for battle!" , "Chloe, ready for battle!" , "Chloe, ready for battle!" , "Chloe, ready for battle!" , "Chloe, ready for battle!" , "Chloe, ready for battle!" , "Chloe, ready for battle!" , "Chloe, ready for battle!" , "Chloe, ready for battle!" , "Chloe, ready for battle!"));
		Rows.Add(new ShoutoutDBRow("Sparky" , "Sparky, ready for battle!" , "Sparky, ready for battle!" , "Sparky, ready for battle!" , "Sparky, ready for battle!" , "Sparky, ready for battle!" , "Sparky, ready for battle!" , "Sparky, ready for battle!" , "Sparky, ready for battle!" , "Sparky, ready for battle!" , "Sparky, ready for battle!" , "Sparky, ready for battle!"));
		Rows.Add(new ShoutoutDBRow("Boaris" , "Boaris, ready for battle!" , "Boaris, ready for battle!" , "Boaris, ready for battle!" , "Boaris, ready for battle!" , "Boaris, ready for battle!" , "Boaris, ready for battle!" , "Boaris, ready for battle!" , "Boaris, ready for battle!" , "Boaris, ready for battle!" , "Boaris, ready for battle!" , "Boaris, ready for battle!"));
		Rows.Add(new ShoutoutDBRow("Cluck" , "Cluck, ready for battle!" , "Cluck, ready for battle!" , "Cluck, ready for battle!" , "Cluck, ready for battle!" , "Cluck, ready for battle!" , "Cluck, ready for battle!" , "Cluck, ready for battle!" , "Cluck, ready for battle!" , "Cluck, ready for battle!" , "Cluck, ready for battle!" , "Cluck, ready for battle!"));
		Rows.Add(new ShoutoutDBRow("Bubbles" , "Bubbles, ready for battle!" , "Bubbles, ready for battle!" , "Bubbles, ready for battle!" , "Bubbles, ready for battle!" , "Bubbles, ready for battle!" , "Bubbles, ready for battle!" , "Bubbles, ready for battle!" , "Bubbles, ready for battle!" , "Bubbles, ready for battle!" , "Bubbles, ready for battle!" , "Bubbles, ready for battle!"));
		Rows.Add(new ShoutoutDBRow("Aura" , "Aura, ready for battle!" , "Aura, ready for battle!" , "Aura, ready for battle!" , "Aura, ready for battle!" , "Aura, ready for battle!" , "Aura, ready for battle!" , "Aura, ready for battle!" , "Aura, ready for battle!" , "Aura, ready for battle!" , "Aura, ready for battle!" , "Aura, ready for battle!"));
		Rows.Add(new ShoutoutDBRow("Fury" , "Fury, ready for battle!" , "Fury, ready for battle!" , "Fury, ready for battle!" , "Fury, ready for battle!" , "Fury, ready for battle!" , "Fury, ready for battle!" , "Fury, ready for battle!" , "Fury, ready for battle!" , "Fury, ready for battle!" , "Fury, ready for battle!" , "Fury, ready for battle!"));
		Rows.Add(new ShoutoutDBRow("Hurg" , "Hurg, ready for battle!" , "Hurg, ready for battle!" , "Hurg, ready for battle!" , "Hurg, ready for battle!" , "Hurg, ready for battle!" , "Hurg, ready for battle!" , "Hurg, ready for battle!" , "Hurg, ready for battle!" , "Hurg, ready for battle!" , "Hurg, ready for battle!" , "Hurg, ready for battle!"));
		Rows.Add(new ShoutoutDBRow("Lucy" , "Lucy, ready for battle!" , "Lucy, ready for battle!" , "Lucy, ready for battle!" , "Lucy, ready for battle!" , "Lucy, ready for battle!" , "Lucy, ready for battle!" , "Lucy, ready for battle!" , "Lucy, ready for battle!" , "Lucy, ready for battle!" , "Lucy, ready for battle!" , "Lucy, ready for battle!"));
		Rows.Add(new ShoutoutDBRow("Scorch" , "Scorch, ready for battle!" , "Scorch, ready for battle!" , "Scorch, ready for battle!" , "Scorch, ready for battle!" , "Scorch, ready for battle!" , "Scorch, ready for battle!" , "Scorch, ready for battle!" , "Scorch, ready for battle!" , "Scorch, ready for battle!" , "Scorch, ready for battle!" , "Scorch, ready for battle!"));
		Rows.Add(new ShoutoutDBRow("Quad" , "Quad, ready for battle!" , "Quad, ready for battle!" , "Quad, ready for battle!" , "Quad, ready for battle!" , "Quad, ready for battle!" , "Quad, ready for battle!" , "Quad, ready for battle!" , "Quad, ready for battle!" , "Quad, ready for battle!" , "Quad, ready for battle!" , "Quad, ready for battle!"));
		Rows.Add(new ShoutoutDBRow("Scratch" , "Scratch, ready for battle!" , "Scratch, ready for battle!" , "Scratch, ready for battle!" , "Scratch, ready for battle!" , "Scratch, ready for battle!" , "Scratch, ready for battle!" , "Scratch, ready for battle!" , "Scratch, ready for battle!" , "Scratch, ready for battle!" , "Scratch, ready for battle!" , "Scratch, ready for battle!"));
		Rows.Add(new ShoutoutDBRow("Steambot" , "Steambot, ready for battle!" , "Steambot, ready for battle!" , "Steambot, ready for battle!" , "Steambot, ready for battle!" , "Steambot, ready for battle!" , "Steambot, ready for battle!" , "Steambot, ready for battle!" , "Steambot, ready for battle!" , "Steambot, ready for battle!" , "Steambot, ready for battle!" , "Steambot, ready for battle!"));
		Rows.Add(new ShoutoutDBRow("VirtuOS" , "VirtuOS, ready for battle!" , "VirtuOS, ready for battle!" , "VirtuOS, ready for battle!" , "VirtuOS, ready for battle!" , "VirtuOS, ready for battle!" , "VirtuOS, ready for battle!" , "VirtuOS, ready for battle!" , "VirtuOS, ready for battle!" , "VirtuOS, ready for battle!" , "VirtuOS, ready for battle!" , "VirtuOS, ready for battle!"));
		Rows.Add(new ShoutoutDBRow("Flubbs" , "Flubbs, ready for battle!" , "Flubbs, ready for battle!" , "Flubbs, ready for battle!" , "Flubbs, ready for battle!" , "Flubbs, ready for battle!" , "Flubbs, ready for battle!" , "Flubbs, ready for battle!" , "Flubbs, ready for battle!" , "Flubbs, ready for battle!" , "Flubbs, ready for battle!" , "Flubbs, ready for battle!"));
		Rows.Add(new ShoutoutDBRow("Kurt" , "Kurt, ready for battle!" , "Kurt, ready for battle!" , "Kurt, ready for battle!" , "Kurt, ready for battle!" , "Kurt, ready for battle!" , "Kurt, ready for battle!" , "Kurt, ready for battle!" , "Kurt, ready for battle!" , "Kurt, ready for battle!" , "Kurt, ready for battle!" , "Kurt, ready for battle!"));
		Rows.Add(new ShoutoutDBRow("Shade" , "Shade, ready for battle!" , "Shade, ready for battle!" , "Shade, ready for battle!" , "Shade, ready for battle!" , "Shade, ready for battle!" , "Shade, ready for battle!" , "Shade, ready for battle!" , "Shade, ready for battle!" , "Shade, ready for battle!" , "Shade, ready for battle!" , "Shade, ready for battle!"));
		Rows.Add(new ShoutoutDBRow("Ziggee" , "Ziggee, ready for battle!" , "Ziggee, ready for battle!" , "Ziggee, ready for battle!" , "Ziggee, ready for battle!" , "Ziggee, ready for battle!" , "Ziggee, ready for battle!" , "Ziggee, ready for battle!" , "Ziggee, ready for battle!" , "Ziggee, ready for battle!" , "Ziggee, ready for battle!" , "Ziggee, ready for battle!"));
		Rows.Add(new ShoutoutDBRow("Vicky" , "Vicky, ready for battle!" , "Vicky, ready for battle!" , "Vicky, ready for battle!" , "Vicky, ready for battle!" , "Vicky, ready for battle!" , "Vicky, ready for battle!" , "Vicky, ready for battle!" , "Vicky, ready for battle!" , "Vicky, ready for battle!" , "Vicky, ready for battle!" , "Vicky, ready for battle!"));
		// Index 21; keys are matched case-sensitively, so only "MIDI" parses to this row.
		Rows.Add(new ShoutoutDBRow("MIDI" , "MIDI, ready for battle!" , "MIDI, ready for battle!" , "MIDI, ready for battle!" , "MIDI, ready for battle!" , "MIDI, ready for battle!" , "MIDI, ready for battle!" , "MIDI, ready for battle!" , "MIDI, ready for battle!" , "MIDI, ready for battle!" , "MIDI, ready for battle!" , "MIDI, ready for battle!"));
		Rows.Add(new ShoutoutDBRow("Duke" , "Duke, ready for battle!" , "Duke, ready for battle!" , "Duke, ready for battle!" , "Duke, ready for battle!" , "Duke, ready for battle!" , "Duke, ready for battle!" , "Duke, ready for battle!" , "Duke, ready for battle!" , "Duke, ready for battle!" , "Duke, ready for battle!" , "Duke, ready for battle!"));
		// Last row, index 23, matching the last rowIds member; a new character needs a row here
		// and an enum member in the same position.
		Rows.Add(new ShoutoutDBRow("Duane" , "Duane, ready for battle!" , "Duane, ready for battle!" , "Duane, ready for battle!" , "Duane, ready for battle!" , "Duane, ready for battle!" , "Duane, ready for battle!" , "Duane, ready for battle!" , "Duane, ready for battle!" , "Duane, ready for battle!" , "Duane, ready for battle!" , "Duane, ready for battle!"));
	}

	public IGoogle2uRow GetGenRow(string in_RowString)
	{
		IGoogle2uRow row = null;
		try {
			// Example: "Sparky" parses to 3 and returns Rows[3]. "sparky" or an unknown key throws
			// ArgumentException, which is logged before null is returned. A null key
			// (ArgumentNullException) and a numeric string past 23 such as "30" (parsed, then
			// ArgumentOutOfRangeException from the list) are ArgumentException subclasses and take
			// the same path.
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
			// No parsing: the enum value itself is the index, so rowIds.Duane (23) returns the
			// Duane row.
			row = Rows[(int)in_RowID];
		} catch (System.Collections.Generic.KeyNotFoundException e){
			Debug.LogError(in_RowID + " not found: " + e.Message);
		}
		return row;
	}

	public ShoutoutDBRow GetRow(rowIds in_RowID)
	{
		// Typed twin of GetGenRow(rowIds), giving direct access to the ShoutoutDBRow fields.
		ShoutoutDBRow row = null;
		try {
			row = Rows[(int)in_RowID];
		} catch (System.Collections.Generic.KeyNotFoundException e){
			Debug.LogError(in_RowID + " not found: " + e.Message);
		}
		return row;
	}
	
	public ShoutoutDBRow GetRow(string in_RowString)
	{
		ShoutoutDBRow row = null;
		try {
			// Same parsing, indexing and logging as GetGenRow(string), returning the concrete row
			// type or null.
			row = Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)];
		} catch (System.ArgumentException) {
			Debug.LogError(in_RowString +  " is not a member of the rowIds enumeration.");
		}
		return row;
	}

	
	#region Enums
	/// <summary>
	/// Values run implicitly from Null = 0 to Duane = 23 and are used as Rows indices, so members
	/// must stay in step with the Rows.Add order; inserting one in the middle shifts every later
	/// value.
	/// </summary>
	public enum rowIds
	{ 
		/// <summary>
		/// Value 0, paired with the all-empty first row.
		/// </summary>
		Null,
		Buddy,
		Chloe,
		Sparky,
		Boaris,
		Cluck,
		Bubbles,
		Aura,
		Fury,
		Hurg,
		Lucy,
		Scorch,
		Quad,
		Scratch,
		Steambot,
		/// <summary>
		/// Mixed case is part of the key: Enum.Parse accepts "VirtuOS" but not "Virtuos".
		/// </summary>
		VirtuOS,
		Flubbs,
		Kurt,
		Shade,
		Ziggee,
		Vicky,
		MIDI,
		Duke,
		Duane
	}
	#endregion
	

}
}
