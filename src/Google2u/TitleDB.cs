/*
 * Holds a fixed table of titles: an empty first entry followed by one "Pod Pilot" title per key,
 * each with eleven language columns. TitleDB builds every TitleDBRow in its private constructor
 * and stores them in Rows in rowIds order, so a key's integer value is its row index. The one
 * shared instance is created on the first read of Instance. Name lookups parse the key into
 * rowIds, enum lookups index Rows directly, and a failed name lookup logs an error and returns
 * null.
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
/// Sealed singleton. The constructor is private, so every caller shares the rows reached through
/// Instance.
/// </summary>
public sealed class TitleDB : IGoogle2uDB
{
	
	/// <summary>
	/// 24 keys in the same order as rowIds and Rows. For example, rowNames[14] is "Steambot",
	/// matching rowIds.Steambot and Rows[14].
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
	/// Filled once by the constructor and indexed by enum value. Changing this public list from
	/// outside shifts or breaks every later lookup.
	/// </summary>
	public List<TitleDBRow> Rows = new List<TitleDBRow>();
	
	#region singleton code
	/// <summary>
	/// The first read runs the nested holder's type initializer, which builds the table once; later
	/// reads return the same object.
	/// </summary>
	public static TitleDB Instance
	{
		get { return NestedTitleDB.instance; }
	}
	/// <summary>
	/// Holder whose one-time static initialization creates the table lazily. The runtime runs it
	/// only once, even with concurrent first reads.
	/// </summary>
	private class NestedTitleDB
	{
		static NestedTitleDB() { }
		// explicit static constructor to tell C# compiler
		// not to mark type as beforefieldinit.
		internal static readonly TitleDB instance = new TitleDB();
	}
	#endregion

	/// <summary>
	/// Adds rows in rowIds order, so each call's position decides which key finds it. For example,
	/// the fourth call (Sparky) lands at index 3, which is (int)rowIds.Sparky.
	/// </summary>
	private TitleDB()
	{
		// Index 0, reached by rowIds.Null and by the default value of any unset rowIds field.
		// Every language column is given an empty string.
		Rows.Add(new TitleDBRow("Null" , "" , "" , "" , "" , "" , "" , "" , "" , "" , "" , ""));
		Rows.Add(new TitleDBRow("Buddy" , "Buddy Pod Pilot" , "Buddy Pod Pilot" , "Buddy Pod Pilot" , "Buddy Pod Pilot" , "Buddy Pod Pilot" , "Buddy Pod Pilot" , "Buddy Pod Pilot" , "Buddy Pod Pilot" , "Buddy Pod Pilot" , "Buddy Pod Pilot" , "Buddy Pod Pilot"));
		Rows.Add(new TitleDBRow("Chloe" , "Chloe Pod Pilot" , "Chloe Pod Pilot" , "Chloe Pod Pilot" , "Chloe Pod Pilot" , "Chloe Pod Pilot" , "Chloe Pod Pilot" , "Chloe Pod Pilot" , "Chloe Pod Pilot" , "Chloe Pod Pilot" , "Chloe Pod Pilot" , "Chloe Pod Pilot"));
		Rows.Add(new TitleDBRow("Sparky" , "Sparky Pod Pilot" , "Sparky Pod Pilot" , "Sparky Pod Pilot" , "Sparky Pod Pilot" , "Sparky Pod Pilot" , "Sparky Pod Pilot" , "Sparky Pod Pilot" , "Sparky Pod Pilot" , "Sparky Pod Pilot" , "Sparky Pod Pilot" , "Sparky Pod Pilot"));
		Rows.Add(new TitleDBRow("Boaris" , "Boaris Pod Pilot" , "Boaris Pod Pilot" , "Boaris Pod Pilot" , "Boaris Pod Pilot" , "Boaris Pod Pilot" , "Boaris Pod Pilot" , "Boaris Pod Pilot" , "Boaris Pod Pilot" , "Boaris Pod Pilot" , "Boaris Pod Pilot" , "Boaris Pod Pilot"));
		Rows.Add(new TitleDBRow("Cluck" , "Cluck Pod Pilot" , "Cluck Pod Pilot" , "Cluck Pod Pilot" , "Cluck Pod Pilot" , "Cluck Pod Pilot" , "Cluck Pod Pilot" , "Cluck Pod Pilot" , "Cluck Pod Pilot" , "Cluck Pod Pilot" , "Cluck Pod Pilot" , "Cluck Pod Pilot"));
		Rows.Add(new TitleDBRow("Bubbles" , "Bubbles Pod Pilot" , "Bubbles Pod Pilot" , "Bubbles Pod Pilot" , "Bubbles Pod Pilot" , "Bubbles Pod Pilot" , "Bubbles Pod Pilot" , "Bubbles Pod Pilot" , "Bubbles Pod Pilot" , "Bubbles Pod Pilot" , "Bubbles Pod Pilot" , "Bubbles Pod Pilot"));
		Rows.Add(new TitleDBRow("Aura" , "Aura Pod Pilot" , "Aura Pod Pilot" , "Aura Pod Pilot" , "Aura Pod Pilot" , "Aura Pod Pilot" , "Aura Pod Pilot" , "Aura Pod Pilot" , "Aura Pod Pilot" , "Aura Pod Pilot" , "Aura Pod Pilot" , "Aura Pod Pilot"));
		Rows.Add(new TitleDBRow("Fury" , "Fury Pod Pilot" , "Fury Pod Pilot" , "Fury Pod Pilot" , "Fury Pod Pilot" , "Fury Pod Pilot" , "Fury Pod Pilot" , "Fury Pod Pilot" , "Fury Pod Pilot" , "Fury Pod Pilot" , "Fury Pod Pilot" , "Fury Pod Pilot"));
		Rows.Add(new TitleDBRow("Hurg" , "Hurg Pod Pilot" , "Hurg Pod Pilot" , "Hurg Pod Pilot" , "Hurg Pod Pilot" , "Hurg Pod Pilot" , "Hurg Pod Pilot" , "Hurg Pod Pilot" , "Hurg Pod Pilot" , "Hurg Pod Pilot" , "Hurg Pod Pilot" , "Hurg Pod Pilot"));
		Rows.Add(new TitleDBRow("Lucy" , "Lucy Pod Pilot" , "Lucy Pod Pilot" , "Lucy Pod Pilot" , "Lucy Pod Pilot" , "Lucy Pod Pilot" , "Lucy Pod Pilot" , "Lucy Pod Pilot" , "Lucy Pod Pilot" , "Lucy Pod Pilot" , "Lucy Pod Pilot" , "Lucy Pod Pilot"));
		Rows.Add(new TitleDBRow("Scorch" , "Scorch Pod Pilot" , "Scorch Pod Pilot" , "Scorch Pod Pilot" , "Scorch Pod Pilot" , "Scorch Pod Pilot" , "Scorch Pod Pilot" , "Scorch Pod Pilot" , "Scorch Pod Pilot" , "Scorch Pod Pilot" , "Scorch Pod Pilot" , "Scorch Pod Pilot"));
		Rows.Add(new TitleDBRow("Quad" , "Quad Pod Pilot" , "Quad Pod Pilot" , "Quad Pod Pilot" , "Quad Pod Pilot" , "Quad Pod Pilot" , "Quad Pod Pilot" , "Quad Pod Pilot" , "Quad Pod Pilot" , "Quad Pod Pilot" , "Quad Pod Pilot" , "Quad Pod Pilot"));
		Rows.Add(new TitleDBRow("Scratch" , "Scratch Pod Pilot" , "Scratch Pod Pilot" , "Scratch Pod Pilot" , "Scratch Pod Pilot" , "Scratch Pod Pilot" , "Scratch Pod Pilot" , "Scratch Pod Pilot" , "Scratch Pod Pilot" , "Scratch Pod Pilot" , "Scratch Pod Pilot" , "Scratch Pod Pilot"));
		Rows.Add(new TitleDBRow("Steambot" , "Steambot Pod Pilot" , "Steambot Pod Pilot" , "Steambot Pod Pilot" , "Steambot Pod Pilot" , "Steambot Pod Pilot" , "Steambot Pod Pilot" , "Steambot Pod Pilot" , "Steambot Pod Pilot" , "Steambot Pod Pilot" , "Steambot Pod Pilot" , "Steambot Pod Pilot"));
		Rows.Add(new TitleDBRow("VirtuOS" , "VirtuOS Pod Pilot" , "VirtuOS Pod Pilot" , "VirtuOS Pod Pilot" , "VirtuOS Pod Pilot" , "VirtuOS Pod Pilot" , "VirtuOS Pod Pilot" , "VirtuOS Pod Pilot" , "VirtuOS Pod Pilot" , "VirtuOS Pod Pilot" , "VirtuOS Pod Pilot" , "VirtuOS Pod Pilot"));
		Rows.Add(new TitleDBRow("Flubbs" , "Flubbs Pod Pilot" , "Flubbs Pod Pilot" , "Flubbs Pod Pilot" , "Flubbs Pod Pilot" , "Flubbs Pod Pilot" , "Flubbs Pod Pilot" , "Flubbs Pod Pilot" , "Flubbs Pod Pilot" , "Flubbs Pod Pilot" , "Flubbs Pod Pilot" , "Flubbs Pod Pilot"));
		Rows.Add(new TitleDBRow("Kurt" , "Kurt Pod Pilot" , "Kurt Pod Pilot" , "Kurt Pod Pilot" , "Kurt Pod Pilot" , "Kurt Pod Pilot" , "Kurt Pod Pilot" , "Kurt Pod Pilot" , "Kurt Pod Pilot" , "Kurt Pod Pilot" , "Kurt Pod Pilot" , "Kurt Pod Pilot"));
		Rows.Add(new TitleDBRow("Shade" , "Shade Pod Pilot" , "Shade Pod Pilot" , "Shade Pod Pilot" , "Shade Pod Pilot" , "Shade Pod Pilot" , "Shade Pod Pilot" , "Shade Pod Pilot" , "Shade Pod Pilot" , "Shade Pod Pilot" , "Shade Pod Pilot" , "Shade Pod Pilot"));
		Rows.Add(new TitleDBRow("Ziggee" , "Ziggee Pod Pilot" , "Ziggee Pod Pilot" , "Ziggee Pod Pilot" , "Ziggee Pod Pilot" , "Ziggee Pod Pilot" , "Ziggee Pod Pilot" , "Ziggee Pod Pilot" , "Ziggee Pod Pilot" , "Ziggee Pod Pilot" , "Ziggee Pod Pilot" , "Ziggee Pod Pilot"));
		Rows.Add(new TitleDBRow("Vicky" , "Vicky Pod Pilot" , "Vicky Pod Pilot" , "Vicky Pod Pilot" , "Vicky Pod Pilot" , "Vicky Pod Pilot" , "Vicky Pod Pilot" , "Vicky Pod Pilot" , "Vicky Pod Pilot" , "Vicky Pod Pilot" , "Vicky Pod Pilot" , "Vicky Pod Pilot"));
		Rows.Add(new TitleDBRow("MIDI" , "MIDI Pod Pilot" , "MIDI Pod Pilot" , "MIDI Pod Pilot" , "MIDI Pod Pilot" , "MIDI Pod Pilot" , "MIDI Pod Pilot" , "MIDI Pod Pilot" , "MIDI Pod Pilot" , "MIDI Pod Pilot" , "MIDI Pod Pilot" , "MIDI Pod Pilot"));
		Rows.Add(new TitleDBRow("Duke" , "Duke Pod Pilot" , "Duke Pod Pilot" , "Duke Pod Pilot" , "Duke Pod Pilot" , "Duke Pod Pilot" , "Duke Pod Pilot" , "Duke Pod Pilot" , "Duke Pod Pilot" , "Duke Pod Pilot" , "Duke Pod Pilot" , "Duke Pod Pilot"));
		// Last row, at index 23. A title appended after it needs a rowIds member after Duane and a
		// rowNames entry at the end.
		Rows.Add(new TitleDBRow("Duane" , "Duane Pod Pilot" , "Duane Pod Pilot" , "Duane Pod Pilot" , "Duane Pod Pilot" , "Duane Pod Pilot" , "Duane Pod Pilot" , "Duane Pod Pilot" , "Duane Pod Pilot" , "Duane Pod Pilot" , "Duane Pod Pilot" , "Duane Pod Pilot"));
	}

	/// <summary>
	/// Enum.Parse is case-sensitive: "MIDI" gives 21 and Rows[21], while "Midi", an empty string or
	/// null end in a logged ArgumentException and a null result. A numeric string such as "40"
	/// parses but overruns Rows; the resulting ArgumentOutOfRangeException is caught and logged the
	/// same way.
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


	/// <summary>
	/// Indexes Rows directly by enum value. (rowIds)24, or any value outside 0–23, makes the list
	/// indexer throw ArgumentOutOfRangeException to the caller.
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
	/// Enum lookup typed as TitleDBRow, for callers that need the concrete row type without a cast.
	/// </summary>
	public TitleDBRow GetRow(rowIds in_RowID)
	{
		TitleDBRow row = null;
		try {
			row = Rows[(int)in_RowID];
		} catch (System.Collections.Generic.KeyNotFoundException e){
			Debug.LogError(in_RowID + " not found: " + e.Message);
		}
		return row;
	}
	
	/// <summary>
	/// Same parsing and error handling as GetGenRow(string), but returns TitleDBRow. A null result
	/// means the name did not resolve to a row.
	/// </summary>
	public TitleDBRow GetRow(string in_RowString)
	{
		TitleDBRow row = null;
		try {
			row = Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)];
		} catch (System.ArgumentException) {
			Debug.LogError(in_RowString +  " is not a member of the rowIds enumeration.");
		}
		return row;
	}

	
	#region Enums
	/// <summary>
	/// Member order is the row order. The implicit values 0–23 must line up with the constructor's
	/// Add calls, so members can only be appended at the end in step with a new Add.
	/// </summary>
	public enum rowIds
	{ 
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
