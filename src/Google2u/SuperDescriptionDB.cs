/*
 * Holds a fixed in-memory table of super descriptions, one row per key, each with eleven language
 * columns. SuperDescriptionDB builds every SuperDescriptionDBRow in its private constructor and
 * stores them in Rows in the same order as the rowIds enum, so a key's integer value is its row
 * index. The one shared instance is created on the first read of Instance. A lookup turns a name
 * or enum value into an index and fetches the row, and the caller then reads a column by name or
 * number. Name lookups that fail log an error and return null.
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
/// One table row holding eleven language strings. Each string is trimmed at its ends when the row
/// is built and can be read by column name, by column number 0–10 or through the indexer.
/// </summary>
[Serializable]
public class SuperDescriptionDBRow : IGoogle2uRow
{
	/// <summary>
	/// Column 0. The fields from here to _Manglish (column 10) must stay in the same order as the
	/// cases in both switch statements and the blocks in ToString.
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
	/// Takes the row key and then the eleven texts in column order, trimming each text. Every text
	/// argument must be non-null, because Trim on a null string throws NullReferenceException
	/// before the row exists. For example, "  Heal  " is stored as "Heal".
	/// </summary>
	public SuperDescriptionDBRow(string __ID, string __English, string __Japanese, string __German, string __Spanish, string __Chinese, string __Italian, string __French, string __Korean, string __Portuguese, string __Russian, string __Manglish )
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
	/// Always 11, matching the eleven fields and the cases 0–10 in GetStringDataByIndex. Adding a
	/// language means changing all three together.
	/// </summary>
	public int Length
	{
		get{ return 11; }
	}
	
	/// <summary>
	/// Delegates to GetStringDataByIndex. So row[4] returns the Chinese text, and row[11] or
	/// row[-1] return an empty string instead of throwing.
	/// </summary>
	public string this[int i]
	{
		get { return GetStringDataByIndex(i); }
	}
	
	/// <summary>
	/// Matches the column name exactly and case-sensitively. "English" works, but "english", an
	/// unknown name or null fall through every case and return string.Empty, not null.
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
	/// Maps column numbers 0–10 to the fields in declaration order, so 7 gives _Korean; any other
	/// number leaves ret as string.Empty. A field set to null after construction makes its case
	/// throw NullReferenceException, because ToString is called on it.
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
		// Builds one line of the form "{English : text} {Japanese : text} ..." covering all eleven
		// columns in field order. Each block is followed by a space, so the result ends with a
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

/// <summary>
/// Sealed singleton table for supers. Its only constructor is private, so Instance is the one way
/// to reach the rows.
/// </summary>
public sealed class SuperDescriptionDB : IGoogle2uDB
{
	
	/// <summary>
	/// Row keys in table order: 22 entries matching rowIds and the constructor's Add calls one to
	/// one. For example, rowNames[3] is "Chaos", the same entry as rowIds.Chaos and Rows[3].
	/// Lookups parse rowIds instead of searching this array.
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
	/// Filled once by the constructor and then indexed by enum value. Inserting, removing or
	/// reordering entries in this public list from outside shifts which row every enum value
	/// returns.
	/// </summary>
	public List<SuperDescriptionDBRow> Rows = new List<SuperDescriptionDBRow>();
	
	#region singleton code
	/// <summary>
	/// Returns the shared table. The first read triggers the nested holder's type initializer,
	/// which runs the private constructor and builds all 22 rows once; later reads return the same
	/// object.
	/// </summary>
	public static SuperDescriptionDB Instance
	{
		get { return NestedSuperDescriptionDB.instance; }
	}
	/// <summary>
	/// Holder class that delays creating the table until Instance is first read. The runtime runs
	/// its static initialization only once, even when several threads read Instance at the same
	/// time.
	/// </summary>
	private class NestedSuperDescriptionDB
	{
		static NestedSuperDescriptionDB() { }
		// explicit static constructor to tell C# compiler
		// not to mark type as beforefieldinit.
		internal static readonly SuperDescriptionDB instance = new SuperDescriptionDB();
	}
	#endregion

	/// <summary>
	/// Fills Rows in exactly the rowIds order: the sixth Add (Curse) lands at index 5, which is
	/// (int)rowIds.Curse. Texts containing {0} are composite-format templates. For example, "Fires
	/// a big shot that deals {0} damage." passed to string.Format with 120 reads "Fires a big shot
	/// that deals 120 damage.". Rows without a placeholder need no argument.
	/// </summary>
	private SuperDescriptionDB()
	{
		// Index 0, the row for rowIds.None, with the same text in all eleven columns.
		Rows.Add(new SuperDescriptionDBRow("None" , "No super." , "No super." , "No super." , "No super." , "No super." , "No super." , "No super." , "No super." , "No super." , "No super." , "No super."));
		Rows.Add(new SuperDescriptionDBRow("ArmorBreak" , "Breaks an enemy armor for {0} damage." , "Breaks an enemy armor for {0} damage." , "Breaks an enemy armor for {0} damage." , "Breaks an enemy armor for {0} damage." , "Breaks an enemy armor for {0} damage." , "Breaks an enemy armor for {0} damage." , "Breaks an enemy armor for {0} damage." , "Breaks an enemy armor for {0} damage." , "Breaks an enemy armor for {0} damage." , "Breaks an enemy armor for {0} damage." , "Breaks an enemy armor for {0} damage."));
		Rows.Add(new SuperDescriptionDBRow("BigShot" , "Fires a big shot that deals {0} damage." , "Fires a big shot that deals {0} damage." , "Fires a big shot that deals {0} damage." , "Fires a big shot that deals {0} damage." , "Fires a big shot that deals {0} damage." , "Fires a big shot that deals {0} damage." , "Fires a big shot that deals {0} damage." , "Fires a big shot that deals {0} damage." , "Fires a big shot that deals {0} damage." , "Fires a big shot that deals {0} damage." , "Fires a big shot that deals {0} damage."));
		Rows.Add(new SuperDescriptionDBRow("Chaos" , "Deals {0} damage and makes enemies panic." , "Deals {0} damage and makes enemies panic." , "Deals {0} damage and makes enemies panic." , "Deals {0} damage and makes enemies panic." , "Deals {0} damage and makes enemies panic." , "Deals {0} damage and makes enemies panic." , "Deals {0} damage and makes enemies panic." , "Deals {0} damage and makes enemies panic." , "Deals {0} damage and makes enemies panic." , "Deals {0} damage and makes enemies panic." , "Deals {0} damage and makes enemies panic."));
		Rows.Add(new SuperDescriptionDBRow("ClearBlocks" , "Clears all blocks from the grid." , "Clears all blocks from the grid." , "Clears all blocks from the grid." , "Clears all blocks from the grid." , "Clears all blocks from the grid." , "Clears all blocks from the grid." , "Clears all blocks from the grid." , "Clears all blocks from the grid." , "Clears all blocks from the grid." , "Clears all blocks from the grid." , "Clears all blocks from the grid."));
		Rows.Add(new SuperDescriptionDBRow("Curse" , "Deals {0} damage and curses an enemy with a random status." , "Deals {0} damage and curses an enemy with a random status." , "Deals {0} damage and curses an enemy with a random status." , "Deals {0} damage and curses an enemy with a random status." , "Deals {0} damage and curses an enemy with a random status." , "Deals {0} damage and curses an enemy with a random status." , "Deals {0} damage and curses an enemy with a random status." , "Deals {0} damage and curses an enemy with a random status." , "Deals {0} damage and curses an enemy with a random status." , "Deals {0} damage and curses an enemy with a random status." , "Deals {0} damage and curses an enemy with a random status."));
		Rows.Add(new SuperDescriptionDBRow("ExtraShot" , "Each pod gets an extra shot." , "Each pod gets an extra shot." , "Each pod gets an extra shot." , "Each pod gets an extra shot." , "Each pod gets an extra shot." , "Each pod gets an extra shot." , "Each pod gets an extra shot." , "Each pod gets an extra shot." , "Each pod gets an extra shot." , "Each pod gets an extra shot." , "Each pod gets an extra shot."));
		Rows.Add(new SuperDescriptionDBRow("FullHeal" , "Fully heals the team." , "Fully heals the team." , "Fully heals the team." , "Fully heals the team." , "Fully heals the team." , "Fully heals the team." , "Fully heals the team." , "Fully heals the team." , "Fully heals the team." , "Fully heals the team." , "Fully heals the team."));
		Rows.Add(new SuperDescriptionDBRow("Hack1337" , "Deals {0} damage and hacks enemies." , "Deals {0} damage and hacks enemies." , "Deals {0} damage and hacks enemies." , "Deals {0} damage and hacks enemies." , "Deals {0} damage and hacks enemies." , "Deals {0} damage and hacks enemies." , "Deals {0} damage and hacks enemies." , "Deals {0} damage and hacks enemies." , "Deals {0} damage and hacks enemies." , "Deals {0} damage and hacks enemies." , "Deals {0} damage and hacks enemies."));
		Rows.Add(new SuperDescriptionDBRow("Heal" , "Heals the team." , "Heals the team." , "Heals the team." , "Heals the team." , "Heals the team." , "Heals the team." , "Heals the team." , "Heals the team." , "Heals the team." , "Heals the team." , "Heals the team."));
		// HighNoon and RocketSwarm state their counts in the wording itself and have no {0}
		// placeholder. LetsDance, by contrast, takes its shot count as {0}.
		Rows.Add(new SuperDescriptionDBRow("HighNoon" , "Fires seven shots at the enemies." , "Fires seven shots at the enemies." , "Fires seven shots at the enemies." , "Fires seven shots at the enemies." , "Fires seven shots at the enemies." , "Fires seven shots at the enemies." , "Fires seven shots at the enemies." , "Fires seven shots at the enemies." , "Fires seven shots at the enemies." , "Fires seven shots at the enemies." , "Fires seven shots at the enemies."));
		Rows.Add(new SuperDescriptionDBRow("LetsDance" , "Fires {0} shots in a wide spread." , "Fires {0} shots in a wide spread." , "Fires {0} shots in a wide spread." , "Fires {0} shots in a wide spread." , "Fires {0} shots in a wide spread." , "Fires {0} shots in a wide spread." , "Fires {0} shots in a wide spread." , "Fires {0} shots in a wide spread." , "Fires {0} shots in a wide spread." , "Fires {0} shots in a wide spread." , "Fires {0} shots in a wide spread."));
		Rows.Add(new SuperDescriptionDBRow("MaxHpUp" , "Raises the team max HP and heals it fully." , "Raises the team max HP and heals it fully." , "Raises the team max HP and heals it fully." , "Raises the team max HP and heals it fully." , "Raises the team max HP and heals it fully." , "Raises the team max HP and heals it fully." , "Raises the team max HP and heals it fully." , "Raises the team max HP and heals it fully." , "Raises the team max HP and heals it fully." , "Raises the team max HP and heals it fully." , "Raises the team max HP and heals it fully."));
		Rows.Add(new SuperDescriptionDBRow("MultiCast" , "Strikes every enemy at once." , "Strikes every enemy at once." , "Strikes every enemy at once." , "Strikes every enemy at once." , "Strikes every enemy at once." , "Strikes every enemy at once." , "Strikes every enemy at once." , "Strikes every enemy at once." , "Strikes every enemy at once." , "Strikes every enemy at once." , "Strikes every enemy at once."));
		Rows.Add(new SuperDescriptionDBRow("NegatronBomb" , "Sends a blast of {0} power across the field." , "Sends a blast of {0} power across the field." , "Sends a blast of {0} power across the field." , "Sends a blast of {0} power across the field." , "Sends a blast of {0} power across the field." , "Sends a blast of {0} power across the field." , "Sends a blast of {0} power across the field." , "Sends a blast of {0} power across the field." , "Sends a blast of {0} power across the field." , "Sends a blast of {0} power across the field." , "Sends a blast of {0} power across the field."));
		Rows.Add(new SuperDescriptionDBRow("Pandemic" , "Deals {0} damage and makes enemies decay." , "Deals {0} damage and makes enemies decay." , "Deals {0} damage and makes enemies decay." , "Deals {0} damage and makes enemies decay." , "Deals {0} damage and makes enemies decay." , "Deals {0} damage and makes enemies decay." , "Deals {0} damage and makes enemies decay." , "Deals {0} damage and makes enemies decay." , "Deals {0} damage and makes enemies decay." , "Deals {0} damage and makes enemies decay." , "Deals {0} damage and makes enemies decay."));
		Rows.Add(new SuperDescriptionDBRow("RocketSwarm" , "Fires a swarm of ten rockets." , "Fires a swarm of ten rockets." , "Fires a swarm of ten rockets." , "Fires a swarm of ten rockets." , "Fires a swarm of ten rockets." , "Fires a swarm of ten rockets." , "Fires a swarm of ten rockets." , "Fires a swarm of ten rockets." , "Fires a swarm of ten rockets." , "Fires a swarm of ten rockets." , "Fires a swarm of ten rockets."));
		Rows.Add(new SuperDescriptionDBRow("Scanner" , "Scans one enemy for {0} damage." , "Scans one enemy for {0} damage." , "Scans one enemy for {0} damage." , "Scans one enemy for {0} damage." , "Scans one enemy for {0} damage." , "Scans one enemy for {0} damage." , "Scans one enemy for {0} damage." , "Scans one enemy for {0} damage." , "Scans one enemy for {0} damage." , "Scans one enemy for {0} damage." , "Scans one enemy for {0} damage."));
		Rows.Add(new SuperDescriptionDBRow("Shield" , "Shields the team." , "Shields the team." , "Shields the team." , "Shields the team." , "Shields the team." , "Shields the team." , "Shields the team." , "Shields the team." , "Shields the team." , "Shields the team." , "Shields the team."));
		Rows.Add(new SuperDescriptionDBRow("Shockwave" , "Sends a shockwave of {0} power across the field." , "Sends a shockwave of {0} power across the field." , "Sends a shockwave of {0} power across the field." , "Sends a shockwave of {0} power across the field." , "Sends a shockwave of {0} power across the field." , "Sends a shockwave of {0} power across the field." , "Sends a shockwave of {0} power across the field." , "Sends a shockwave of {0} power across the field." , "Sends a shockwave of {0} power across the field." , "Sends a shockwave of {0} power across the field." , "Sends a shockwave of {0} power across the field."));
		Rows.Add(new SuperDescriptionDBRow("SuperTeam" , "Fills the energy of the whole team." , "Fills the energy of the whole team." , "Fills the energy of the whole team." , "Fills the energy of the whole team." , "Fills the energy of the whole team." , "Fills the energy of the whole team." , "Fills the energy of the whole team." , "Fills the energy of the whole team." , "Fills the energy of the whole team." , "Fills the energy of the whole team." , "Fills the energy of the whole team."));
		// Last row, at index 21. A row appended after it needs a matching rowIds member after
		// TimeBreak and a rowNames entry at the end to keep positions aligned.
		Rows.Add(new SuperDescriptionDBRow("TimeBreak" , "Deals {0} damage and puts enemies in stasis." , "Deals {0} damage and puts enemies in stasis." , "Deals {0} damage and puts enemies in stasis." , "Deals {0} damage and puts enemies in stasis." , "Deals {0} damage and puts enemies in stasis." , "Deals {0} damage and puts enemies in stasis." , "Deals {0} damage and puts enemies in stasis." , "Deals {0} damage and puts enemies in stasis." , "Deals {0} damage and puts enemies in stasis." , "Deals {0} damage and puts enemies in stasis." , "Deals {0} damage and puts enemies in stasis."));
	}

	/// <summary>
	/// Parses the name with case-sensitive Enum.Parse and uses the value as the index, so "Curse"
	/// gives 5 and Rows[5]. An unknown name, an empty string or null raises ArgumentException or
	/// its subclass ArgumentNullException; the error is logged and null is returned. A numeric
	/// string such as "99" parses to an undefined value, and the list indexer then throws
	/// ArgumentOutOfRangeException, which is also an ArgumentException and ends the same way.
	/// </summary>
	public IGoogle2uRow GetGenRow(string in_RowString)
	{
		IGoogle2uRow row = null;
		try {
			// Enum.Parse also accepts a comma list and ORs the values. "Chaos, Curse" becomes 3 |
			// 5 = 7 and returns the FullHeal row without any error.
			row = Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)];
		} catch (System.ArgumentException) {
			Debug.LogError(in_RowString +  " is not a member of the rowIds enumeration.");
		}
		return row;
	}


	/// <summary>
	/// Indexes Rows directly with the enum's integer value, so rowIds.TimeBreak returns Rows[21]. A
	/// value cast from an integer outside 0–21, such as (rowIds)30, reaches the list indexer, which
	/// throws ArgumentOutOfRangeException to the caller.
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
	/// Same lookup as the enum GetGenRow, but typed as SuperDescriptionDBRow. Callers can read the
	/// language fields directly without a cast.
	/// </summary>
	public SuperDescriptionDBRow GetRow(rowIds in_RowID)
	{
		SuperDescriptionDBRow row = null;
		try {
			row = Rows[(int)in_RowID];
		} catch (System.Collections.Generic.KeyNotFoundException e){
			Debug.LogError(in_RowID + " not found: " + e.Message);
		}
		return row;
	}
	
	/// <summary>
	/// String counterpart of GetRow, with the same parsing rules as GetGenRow(string). A failed
	/// parse or an out-of-range numeric string logs an error and returns null, so check for null
	/// before reading a column.
	/// </summary>
	public SuperDescriptionDBRow GetRow(string in_RowString)
	{
		SuperDescriptionDBRow row = null;
		try {
			row = Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)];
		} catch (System.ArgumentException) {
			Debug.LogError(in_RowString +  " is not a member of the rowIds enumeration.");
		}
		return row;
	}

	
	#region Enums
	/// <summary>
	/// Keys whose implicit values 0–21 are the indexes into Rows. Member order is what binds each
	/// key to its row, so reordering members or giving them explicit values requires reordering the
	/// constructor's Add calls to match.
	/// </summary>
	public enum rowIds
	{ 
		/// <summary>
		/// Value 0, which is also the default of an unset rowIds field. An unset field therefore
		/// resolves to the "No super." row.
		/// </summary>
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
