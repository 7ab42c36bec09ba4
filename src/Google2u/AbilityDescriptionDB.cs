/*
 * Holds a fixed in-memory table of ability description texts, with one row per ability and one
 * column per language, and looks rows up by ability name or by enum value. The private
 * AbilityDescriptionDB constructor fills Rows with 37 AbilityDescriptionDBRow objects. The first
 * read of Instance triggers that construction through a nested holder class. Lookups turn a rowIds
 * value, or a string parsed into one, into an int and use it as a position in Rows, so the Add
 * calls, the rowIds members and rowNames must stay in the same order. A row then returns a
 * column's text by language name, by 0-based column index or through its indexer.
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
/// The row's state lives entirely in the eleven public string fields. It keeps no copy of its ID,
/// so a row is identified only by its position in Rows.
/// </summary>
[Serializable]
public class AbilityDescriptionDBRow : IGoogle2uRow
{
	/// <summary>
	/// Column 0. The eleven fields, in declaration order, are the indexes 0 to 10 used by
	/// GetStringDataByIndex, and their names without the underscore are the keys used by
	/// GetStringData.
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
	/// <summary>
	/// Column 10, the last one, which is why Length reports 11.
	/// </summary>
	public string _Manglish;
	
	/// <summary>
	/// __ID is accepted but never stored. Each text is trimmed of leading and trailing whitespace
	/// only, so inner spacing and case are kept. A null argument would throw a
	/// NullReferenceException from Trim, so every column needs at least an empty string.
	/// </summary>
	public AbilityDescriptionDBRow(string __ID, string __English, string __Japanese, string __German, string __Spanish, string __Chinese, string __Italian, string __French, string __Korean, string __Portuguese, string __Russian, string __Manglish )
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
	/// A constant that is not computed from the fields. Valid indexes for the indexer are therefore
	/// 0 to Length - 1, that is 0 to 10.
	/// </summary>
	public int Length
	{
		get{ return 11; }
	}
	
	/// <summary>
	/// Read-only indexer that delegates to GetStringDataByIndex. For example, row[1] returns the
	/// Japanese text, and an out-of-range index such as 11 or -1 yields string.Empty rather than an
	/// exception.
	/// </summary>
	public string this[int i]
	{
		get { return GetStringDataByIndex(i); }
	}
	
	/// <summary>
	/// Matches the column name exactly and case-sensitively. "French" returns _French, but
	/// "french", " French" or an unknown name matches no case and returns string.Empty. A null
	/// colID also matches no case and returns string.Empty.
	/// </summary>
	public string GetStringData(string colID)
	{
		string ret = string.Empty;
		
		switch(colID)
		{
			// Calling ToString on a string returns that same string, so each case hands back the
			// stored trimmed text. This would throw only if a public field had been set to null
			// after construction.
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
	/// Positions follow field declaration order, from 0 for English to 10 for Manglish. For
	/// example, index 4 returns _Chinese, and any index outside 0 to 10 leaves ret as string.Empty.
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
		// Builds a debug string of all eleven columns as "{Language : text} " pairs, each followed
		// by a space, so the result always ends with a trailing space. For example, a row holding
		// "A" in every column starts "{English : A} {Japanese : A} ".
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
/// Sealed, with a private constructor, so Instance is the only way to reach a database object. Rows
/// is a public List, and adding or removing entries shifts the positions that the rowIds lookups
/// depend on.
/// </summary>
public sealed class AbilityDescriptionDB : IGoogle2uDB
{
	
	/// <summary>
	/// rowNames[i] names Rows[i] and matches the rowIds member with value i only while all three
	/// are kept in the same order. The code does not check this.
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
	/// Filled once by the constructor, with each position equal to a rowIds value. For example,
	/// Rows[10] is the CRITICALHIT row, because ACIDPROOF is 0 and the members count up in
	/// declaration order.
	/// </summary>
	public List<AbilityDescriptionDBRow> Rows = new List<AbilityDescriptionDBRow>();
	
	#region singleton code
	/// <summary>
	/// The first read of Instance runs the nested holder's type initializer, which constructs the
	/// database and fills Rows. Later reads return that same object. The CLR runs a type
	/// initializer once, so concurrent first reads still share one instance.
	/// </summary>
	public static AbilityDescriptionDB Instance
	{
		get { return NestedAbilityDescriptionDB.instance; }
	}
	/// <summary>
	/// The holder is touched only from Instance, so the 37 rows are built on the first Instance
	/// read and not when the outer type is first used.
	/// </summary>
	private class NestedAbilityDescriptionDB
	{
		static NestedAbilityDescriptionDB() { }
		// explicit static constructor to tell C# compiler
		// not to mark type as beforefieldinit.
		internal static readonly AbilityDescriptionDB instance = new AbilityDescriptionDB();
	}
	#endregion

	/// <summary>
	/// Adds one row per ability in rowIds order: the first argument is the ID, followed by the
	/// eleven language columns from English to Manglish. In every row here, all eleven columns
	/// carry the same English text.
	/// </summary>
	private AbilityDescriptionDB()
	{
		// Position 0, matching rowIds.ACIDPROOF. The {0} in each text is a composite-format
		// placeholder: string.Format(text, 25) would give "Team gains +25% acid resistance."
		Rows.Add(new AbilityDescriptionDBRow("ACIDPROOF" , "Team gains +{0}% acid resistance." , "Team gains +{0}% acid resistance." , "Team gains +{0}% acid resistance." , "Team gains +{0}% acid resistance." , "Team gains +{0}% acid resistance." , "Team gains +{0}% acid resistance." , "Team gains +{0}% acid resistance." , "Team gains +{0}% acid resistance." , "Team gains +{0}% acid resistance." , "Team gains +{0}% acid resistance." , "Team gains +{0}% acid resistance."));
		Rows.Add(new AbilityDescriptionDBRow("ACIDRESIST" , "+{0}% acid resistance for the team." , "+{0}% acid resistance for the team." , "+{0}% acid resistance for the team." , "+{0}% acid resistance for the team." , "+{0}% acid resistance for the team." , "+{0}% acid resistance for the team." , "+{0}% acid resistance for the team." , "+{0}% acid resistance for the team." , "+{0}% acid resistance for the team." , "+{0}% acid resistance for the team." , "+{0}% acid resistance for the team."));
		Rows.Add(new AbilityDescriptionDBRow("ANTIBIOTICS" , "Decay damage to the team is reduced by {0}%." , "Decay damage to the team is reduced by {0}%." , "Decay damage to the team is reduced by {0}%." , "Decay damage to the team is reduced by {0}%." , "Decay damage to the team is reduced by {0}%." , "Decay damage to the team is reduced by {0}%." , "Decay damage to the team is reduced by {0}%." , "Decay damage to the team is reduced by {0}%." , "Decay damage to the team is reduced by {0}%." , "Decay damage to the team is reduced by {0}%." , "Decay damage to the team is reduced by {0}%."));
		Rows.Add(new AbilityDescriptionDBRow("ANTIVIRUS" , "Team gains +{0}% hack resistance." , "Team gains +{0}% hack resistance." , "Team gains +{0}% hack resistance." , "Team gains +{0}% hack resistance." , "Team gains +{0}% hack resistance." , "Team gains +{0}% hack resistance." , "Team gains +{0}% hack resistance." , "Team gains +{0}% hack resistance." , "Team gains +{0}% hack resistance." , "Team gains +{0}% hack resistance." , "Team gains +{0}% hack resistance."));
		Rows.Add(new AbilityDescriptionDBRow("ATTACKUP" , "Team gains +{0} attack power." , "Team gains +{0} attack power." , "Team gains +{0} attack power." , "Team gains +{0} attack power." , "Team gains +{0} attack power." , "Team gains +{0} attack power." , "Team gains +{0} attack power." , "Team gains +{0} attack power." , "Team gains +{0} attack power." , "Team gains +{0} attack power." , "Team gains +{0} attack power."));
		// Only {0} is variable here; the 50% threshold is literal text, so changing it means
		// editing every column of this row.
		Rows.Add(new AbilityDescriptionDBRow("BATTLETHEME" , "Below 50% HP, team attack power rises by {0}%." , "Below 50% HP, team attack power rises by {0}%." , "Below 50% HP, team attack power rises by {0}%." , "Below 50% HP, team attack power rises by {0}%." , "Below 50% HP, team attack power rises by {0}%." , "Below 50% HP, team attack power rises by {0}%." , "Below 50% HP, team attack power rises by {0}%." , "Below 50% HP, team attack power rises by {0}%." , "Below 50% HP, team attack power rises by {0}%." , "Below 50% HP, team attack power rises by {0}%." , "Below 50% HP, team attack power rises by {0}%."));
		Rows.Add(new AbilityDescriptionDBRow("BOUNCER" , "Shots bounce {0} extra times." , "Shots bounce {0} extra times." , "Shots bounce {0} extra times." , "Shots bounce {0} extra times." , "Shots bounce {0} extra times." , "Shots bounce {0} extra times." , "Shots bounce {0} extra times." , "Shots bounce {0} extra times." , "Shots bounce {0} extra times." , "Shots bounce {0} extra times." , "Shots bounce {0} extra times."));
		Rows.Add(new AbilityDescriptionDBRow("BURNPROOF" , "Team gains +{0}% burn resistance." , "Team gains +{0}% burn resistance." , "Team gains +{0}% burn resistance." , "Team gains +{0}% burn resistance." , "Team gains +{0}% burn resistance." , "Team gains +{0}% burn resistance." , "Team gains +{0}% burn resistance." , "Team gains +{0}% burn resistance." , "Team gains +{0}% burn resistance." , "Team gains +{0}% burn resistance." , "Team gains +{0}% burn resistance."));
		Rows.Add(new AbilityDescriptionDBRow("BURNRESIST" , "+{0}% burn resistance for the team." , "+{0}% burn resistance for the team." , "+{0}% burn resistance for the team." , "+{0}% burn resistance for the team." , "+{0}% burn resistance for the team." , "+{0}% burn resistance for the team." , "+{0}% burn resistance for the team." , "+{0}% burn resistance for the team." , "+{0}% burn resistance for the team." , "+{0}% burn resistance for the team." , "+{0}% burn resistance for the team."));
		Rows.Add(new AbilityDescriptionDBRow("CHEERLEADER" , "Team max HP rises by {0}%." , "Team max HP rises by {0}%." , "Team max HP rises by {0}%." , "Team max HP rises by {0}%." , "Team max HP rises by {0}%." , "Team max HP rises by {0}%." , "Team max HP rises by {0}%." , "Team max HP rises by {0}%." , "Team max HP rises by {0}%." , "Team max HP rises by {0}%." , "Team max HP rises by {0}%."));
		Rows.Add(new AbilityDescriptionDBRow("CRITICALHIT" , "{0}% chance to land a critical hit." , "{0}% chance to land a critical hit." , "{0}% chance to land a critical hit." , "{0}% chance to land a critical hit." , "{0}% chance to land a critical hit." , "{0}% chance to land a critical hit." , "{0}% chance to land a critical hit." , "{0}% chance to land a critical hit." , "{0}% chance to land a critical hit." , "{0}% chance to land a critical hit." , "{0}% chance to land a critical hit."));
		Rows.Add(new AbilityDescriptionDBRow("CRYOPROOF" , "Team gains +{0}% cryo resistance." , "Team gains +{0}% cryo resistance." , "Team gains +{0}% cryo resistance." , "Team gains +{0}% cryo resistance." , "Team gains +{0}% cryo resistance." , "Team gains +{0}% cryo resistance." , "Team gains +{0}% cryo resistance." , "Team gains +{0}% cryo resistance." , "Team gains +{0}% cryo resistance." , "Team gains +{0}% cryo resistance." , "Team gains +{0}% cryo resistance."));
		Rows.Add(new AbilityDescriptionDBRow("CRYORESIST" , "+{0}% cryo resistance for the team." , "+{0}% cryo resistance for the team." , "+{0}% cryo resistance for the team." , "+{0}% cryo resistance for the team." , "+{0}% cryo resistance for the team." , "+{0}% cryo resistance for the team." , "+{0}% cryo resistance for the team." , "+{0}% cryo resistance for the team." , "+{0}% cryo resistance for the team." , "+{0}% cryo resistance for the team." , "+{0}% cryo resistance for the team."));
		Rows.Add(new AbilityDescriptionDBRow("DECAYRESIST" , "+{0}% decay resistance for the team." , "+{0}% decay resistance for the team." , "+{0}% decay resistance for the team." , "+{0}% decay resistance for the team." , "+{0}% decay resistance for the team." , "+{0}% decay resistance for the team." , "+{0}% decay resistance for the team." , "+{0}% decay resistance for the team." , "+{0}% decay resistance for the team." , "+{0}% decay resistance for the team." , "+{0}% decay resistance for the team."));
		Rows.Add(new AbilityDescriptionDBRow("EBOMB" , "{0}% chance to hack each enemy when a BOOM BLOCK breaks." , "{0}% chance to hack each enemy when a BOOM BLOCK breaks." , "{0}% chance to hack each enemy when a BOOM BLOCK breaks." , "{0}% chance to hack each enemy when a BOOM BLOCK breaks." , "{0}% chance to hack each enemy when a BOOM BLOCK breaks." , "{0}% chance to hack each enemy when a BOOM BLOCK breaks." , "{0}% chance to hack each enemy when a BOOM BLOCK breaks." , "{0}% chance to hack each enemy when a BOOM BLOCK breaks." , "{0}% chance to hack each enemy when a BOOM BLOCK breaks." , "{0}% chance to hack each enemy when a BOOM BLOCK breaks." , "{0}% chance to hack each enemy when a BOOM BLOCK breaks."));
		Rows.Add(new AbilityDescriptionDBRow("EXTRABOOM" , "{0}% chance to spawn an extra BOOM BLOCK." , "{0}% chance to spawn an extra BOOM BLOCK." , "{0}% chance to spawn an extra BOOM BLOCK." , "{0}% chance to spawn an extra BOOM BLOCK." , "{0}% chance to spawn an extra BOOM BLOCK." , "{0}% chance to spawn an extra BOOM BLOCK." , "{0}% chance to spawn an extra BOOM BLOCK." , "{0}% chance to spawn an extra BOOM BLOCK." , "{0}% chance to spawn an extra BOOM BLOCK." , "{0}% chance to spawn an extra BOOM BLOCK." , "{0}% chance to spawn an extra BOOM BLOCK."));
		Rows.Add(new AbilityDescriptionDBRow("EXTRALIFE" , "{0}% chance to spawn an extra HEALTH BLOCK." , "{0}% chance to spawn an extra HEALTH BLOCK." , "{0}% chance to spawn an extra HEALTH BLOCK." , "{0}% chance to spawn an extra HEALTH BLOCK." , "{0}% chance to spawn an extra HEALTH BLOCK." , "{0}% chance to spawn an extra HEALTH BLOCK." , "{0}% chance to spawn an extra HEALTH BLOCK." , "{0}% chance to spawn an extra HEALTH BLOCK." , "{0}% chance to spawn an extra HEALTH BLOCK." , "{0}% chance to spawn an extra HEALTH BLOCK." , "{0}% chance to spawn an extra HEALTH BLOCK."));
		Rows.Add(new AbilityDescriptionDBRow("FREEFLOW" , "Team gains +{0}% stasis resistance." , "Team gains +{0}% stasis resistance." , "Team gains +{0}% stasis resistance." , "Team gains +{0}% stasis resistance." , "Team gains +{0}% stasis resistance." , "Team gains +{0}% stasis resistance." , "Team gains +{0}% stasis resistance." , "Team gains +{0}% stasis resistance." , "Team gains +{0}% stasis resistance." , "Team gains +{0}% stasis resistance." , "Team gains +{0}% stasis resistance."));
		Rows.Add(new AbilityDescriptionDBRow("HACKRESIST" , "+{0}% hack resistance for the team." , "+{0}% hack resistance for the team." , "+{0}% hack resistance for the team." , "+{0}% hack resistance for the team." , "+{0}% hack resistance for the team." , "+{0}% hack resistance for the team." , "+{0}% hack resistance for the team." , "+{0}% hack resistance for the team." , "+{0}% hack resistance for the team." , "+{0}% hack resistance for the team." , "+{0}% hack resistance for the team."));
		Rows.Add(new AbilityDescriptionDBRow("LEGION" , "Duke gains +{0} attack power for each other red pod." , "Duke gains +{0} attack power for each other red pod." , "Duke gains +{0} attack power for each other red pod." , "Duke gains +{0} attack power for each other red pod." , "Duke gains +{0} attack power for each other red pod." , "Duke gains +{0} attack power for each other red pod." , "Duke gains +{0} attack power for each other red pod." , "Duke gains +{0} attack power for each other red pod." , "Duke gains +{0} attack power for each other red pod." , "Duke gains +{0} attack power for each other red pod." , "Duke gains +{0} attack power for each other red pod."));
		Rows.Add(new AbilityDescriptionDBRow("LOOTER" , "Gain {0}% more coins from rewards." , "Gain {0}% more coins from rewards." , "Gain {0}% more coins from rewards." , "Gain {0}% more coins from rewards." , "Gain {0}% more coins from rewards." , "Gain {0}% more coins from rewards." , "Gain {0}% more coins from rewards." , "Gain {0}% more coins from rewards." , "Gain {0}% more coins from rewards." , "Gain {0}% more coins from rewards." , "Gain {0}% more coins from rewards."));
		Rows.Add(new AbilityDescriptionDBRow("MAINTENANCE" , "Team gains +{0}% decay resistance." , "Team gains +{0}% decay resistance." , "Team gains +{0}% decay resistance." , "Team gains +{0}% decay resistance." , "Team gains +{0}% decay resistance." , "Team gains +{0}% decay resistance." , "Team gains +{0}% decay resistance." , "Team gains +{0}% decay resistance." , "Team gains +{0}% decay resistance." , "Team gains +{0}% decay resistance." , "Team gains +{0}% decay resistance."));
		Rows.Add(new AbilityDescriptionDBRow("MARKSMAN" , "Team attack power rises by {0}%." , "Team attack power rises by {0}%." , "Team attack power rises by {0}%." , "Team attack power rises by {0}%." , "Team attack power rises by {0}%." , "Team attack power rises by {0}%." , "Team attack power rises by {0}%." , "Team attack power rises by {0}%." , "Team attack power rises by {0}%." , "Team attack power rises by {0}%." , "Team attack power rises by {0}%."));
		Rows.Add(new AbilityDescriptionDBRow("MAXHPUP" , "Team max HP +{0}." , "Team max HP +{0}." , "Team max HP +{0}." , "Team max HP +{0}." , "Team max HP +{0}." , "Team max HP +{0}." , "Team max HP +{0}." , "Team max HP +{0}." , "Team max HP +{0}." , "Team max HP +{0}." , "Team max HP +{0}."));
		Rows.Add(new AbilityDescriptionDBRow("MINISHIELD" , "{0}% chance to gain a small shield when a HEALTH BLOCK breaks." , "{0}% chance to gain a small shield when a HEALTH BLOCK breaks." , "{0}% chance to gain a small shield when a HEALTH BLOCK breaks." , "{0}% chance to gain a small shield when a HEALTH BLOCK breaks." , "{0}% chance to gain a small shield when a HEALTH BLOCK breaks." , "{0}% chance to gain a small shield when a HEALTH BLOCK breaks." , "{0}% chance to gain a small shield when a HEALTH BLOCK breaks." , "{0}% chance to gain a small shield when a HEALTH BLOCK breaks." , "{0}% chance to gain a small shield when a HEALTH BLOCK breaks." , "{0}% chance to gain a small shield when a HEALTH BLOCK breaks." , "{0}% chance to gain a small shield when a HEALTH BLOCK breaks."));
		Rows.Add(new AbilityDescriptionDBRow("PANICRESIST" , "+{0}% panic resistance for the team." , "+{0}% panic resistance for the team." , "+{0}% panic resistance for the team." , "+{0}% panic resistance for the team." , "+{0}% panic resistance for the team." , "+{0}% panic resistance for the team." , "+{0}% panic resistance for the team." , "+{0}% panic resistance for the team." , "+{0}% panic resistance for the team." , "+{0}% panic resistance for the team." , "+{0}% panic resistance for the team."));
		Rows.Add(new AbilityDescriptionDBRow("PARTNER" , "Shade gains +{0} attack power for each other purple pod." , "Shade gains +{0} attack power for each other purple pod." , "Shade gains +{0} attack power for each other purple pod." , "Shade gains +{0} attack power for each other purple pod." , "Shade gains +{0} attack power for each other purple pod." , "Shade gains +{0} attack power for each other purple pod." , "Shade gains +{0} attack power for each other purple pod." , "Shade gains +{0} attack power for each other purple pod." , "Shade gains +{0} attack power for each other purple pod." , "Shade gains +{0} attack power for each other purple pod." , "Shade gains +{0} attack power for each other purple pod."));
		Rows.Add(new AbilityDescriptionDBRow("REBEL" , "Team gains +{0}% stasis, decay, panic and hack resistance." , "Team gains +{0}% stasis, decay, panic and hack resistance." , "Team gains +{0}% stasis, decay, panic and hack resistance." , "Team gains +{0}% stasis, decay, panic and hack resistance." , "Team gains +{0}% stasis, decay, panic and hack resistance." , "Team gains +{0}% stasis, decay, panic and hack resistance." , "Team gains +{0}% stasis, decay, panic and hack resistance." , "Team gains +{0}% stasis, decay, panic and hack resistance." , "Team gains +{0}% stasis, decay, panic and hack resistance." , "Team gains +{0}% stasis, decay, panic and hack resistance." , "Team gains +{0}% stasis, decay, panic and hack resistance."));
		Rows.Add(new AbilityDescriptionDBRow("SHOCKPROOF" , "Team gains +{0}% shock resistance." , "Team gains +{0}% shock resistance." , "Team gains +{0}% shock resistance." , "Team gains +{0}% shock resistance." , "Team gains +{0}% shock resistance." , "Team gains +{0}% shock resistance." , "Team gains +{0}% shock resistance." , "Team gains +{0}% shock resistance." , "Team gains +{0}% shock resistance." , "Team gains +{0}% shock resistance." , "Team gains +{0}% shock resistance."));
		Rows.Add(new AbilityDescriptionDBRow("SHOCKRESIST" , "+{0}% shock resistance for the team." , "+{0}% shock resistance for the team." , "+{0}% shock resistance for the team." , "+{0}% shock resistance for the team." , "+{0}% shock resistance for the team." , "+{0}% shock resistance for the team." , "+{0}% shock resistance for the team." , "+{0}% shock resistance for the team." , "+{0}% shock resistance for the team." , "+{0}% shock resistance for the team." , "+{0}% shock resistance for the team."));
		Rows.Add(new AbilityDescriptionDBRow("STASISRESIST" , "+{0}% stasis resistance for the team." , "+{0}% stasis resistance for the team." , "+{0}% stasis resistance for the team." , "+{0}% stasis resistance for the team." , "+{0}% stasis resistance for the team." , "+{0}% stasis resistance for the team." , "+{0}% stasis resistance for the team." , "+{0}% stasis resistance for the team." , "+{0}% stasis resistance for the team." , "+{0}% stasis resistance for the team." , "+{0}% stasis resistance for the team."));
		Rows.Add(new AbilityDescriptionDBRow("SUPERCHARGER" , "Energy charges {0}% faster." , "Energy charges {0}% faster." , "Energy charges {0}% faster." , "Energy charges {0}% faster." , "Energy charges {0}% faster." , "Energy charges {0}% faster." , "Energy charges {0}% faster." , "Energy charges {0}% faster." , "Energy charges {0}% faster." , "Energy charges {0}% faster." , "Energy charges {0}% faster."));
		Rows.Add(new AbilityDescriptionDBRow("SUPERHERO" , "Below 50% HP, team super power rises by {0}%." , "Below 50% HP, team super power rises by {0}%." , "Below 50% HP, team super power rises by {0}%." , "Below 50% HP, team super power rises by {0}%." , "Below 50% HP, team super power rises by {0}%." , "Below 50% HP, team super power rises by {0}%." , "Below 50% HP, team super power rises by {0}%." , "Below 50% HP, team super power rises by {0}%." , "Below 50% HP, team super power rises by {0}%." , "Below 50% HP, team super power rises by {0}%." , "Below 50% HP, team super power rises by {0}%."));
		Rows.Add(new AbilityDescriptionDBRow("SUPPLIER" , "Below 50% HP, each pod gets {0} extra shots." , "Below 50% HP, each pod gets {0} extra shots." , "Below 50% HP, each pod gets {0} extra shots." , "Below 50% HP, each pod gets {0} extra shots." , "Below 50% HP, each pod gets {0} extra shots." , "Below 50% HP, each pod gets {0} extra shots." , "Below 50% HP, each pod gets {0} extra shots." , "Below 50% HP, each pod gets {0} extra shots." , "Below 50% HP, each pod gets {0} extra shots." , "Below 50% HP, each pod gets {0} extra shots." , "Below 50% HP, each pod gets {0} extra shots."));
		Rows.Add(new AbilityDescriptionDBRow("TOUGHGUY" , "Below 50% HP, team defense rises by {0}." , "Below 50% HP, team defense rises by {0}." , "Below 50% HP, team defense rises by {0}." , "Below 50% HP, team defense rises by {0}." , "Below 50% HP, team defense rises by {0}." , "Below 50% HP, team defense rises by {0}." , "Below 50% HP, team defense rises by {0}." , "Below 50% HP, team defense rises by {0}." , "Below 50% HP, team defense rises by {0}." , "Below 50% HP, team defense rises by {0}." , "Below 50% HP, team defense rises by {0}."));
		Rows.Add(new AbilityDescriptionDBRow("TRANQUILITY" , "Team gains +{0}% panic resistance." , "Team gains +{0}% panic resistance." , "Team gains +{0}% panic resistance." , "Team gains +{0}% panic resistance." , "Team gains +{0}% panic resistance." , "Team gains +{0}% panic resistance." , "Team gains +{0}% panic resistance." , "Team gains +{0}% panic resistance." , "Team gains +{0}% panic resistance." , "Team gains +{0}% panic resistance." , "Team gains +{0}% panic resistance."));
		// Added last at position 36, which must equal rowIds.VAMPIRIC. A new ability has to be
		// added here, in rowIds and in rowNames at the same position, or every later lookup reads
		// the wrong row.
		Rows.Add(new AbilityDescriptionDBRow("VAMPIRIC" , "Each hit of this pod heals the team by {0} HP." , "Each hit of this pod heals the team by {0} HP." , "Each hit of this pod heals the team by {0} HP." , "Each hit of this pod heals the team by {0} HP." , "Each hit of this pod heals the team by {0} HP." , "Each hit of this pod heals the team by {0} HP." , "Each hit of this pod heals the team by {0} HP." , "Each hit of this pod heals the team by {0} HP." , "Each hit of this pod heals the team by {0} HP." , "Each hit of this pod heals the team by {0} HP." , "Each hit of this pod heals the team by {0} HP."));
	}

	/// <summary>
	/// Converts the name to a rowIds value with Enum.Parse and uses that value as the position in
	/// Rows. Parsing is case-sensitive, so "acidproof" fails. An unknown or empty name throws
	/// ArgumentException, and null throws ArgumentNullException, which derives from it. Both are
	/// caught, logged with Debug.LogError, and turned into a null return.
	/// </summary>
	public IGoogle2uRow GetGenRow(string in_RowString)
	{
		IGoogle2uRow row = null;
		try {
			// Enum.Parse returns the value boxed as object, and the int cast unboxes it as rowIds'
			// underlying type. A numeric string also parses: "4" gives the ATTACKUP row, while
			// "99" parses but Rows[99] throws ArgumentOutOfRangeException, an ArgumentException,
			// so it is logged and null is returned.
			row = Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)];
		} catch (System.ArgumentException) {
			Debug.LogError(in_RowString +  " is not a member of the rowIds enumeration.");
		}
		return row;
	}


	/// <summary>
	/// Returns the same object as GetRow(rowIds), typed as IGoogle2uRow. The enum value is cast to
	/// int and used directly as the Rows position, so rowIds.BOUNCER (6) returns the seventh row
	/// added by the constructor.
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
	/// Typed counterpart of GetGenRow(rowIds). It returns the concrete row, so callers can read
	/// fields such as _English directly. The lookup is the same direct cast to a Rows position.
	/// </summary>
	public AbilityDescriptionDBRow GetRow(rowIds in_RowID)
	{
		AbilityDescriptionDBRow row = null;
		try {
			row = Rows[(int)in_RowID];
		} catch (System.Collections.Generic.KeyNotFoundException e){
			Debug.LogError(in_RowID + " not found: " + e.Message);
		}
		return row;
	}
	
	/// <summary>
	/// Same parse-then-index path and error handling as GetGenRow(string). Any ArgumentException
	/// from parsing or from the Rows index is logged and null is returned, so callers must check
	/// for null before reading columns.
	/// </summary>
	public AbilityDescriptionDBRow GetRow(string in_RowString)
	{
		AbilityDescriptionDBRow row = null;
		try {
			row = Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)];
		} catch (System.ArgumentException) {
			Debug.LogError(in_RowString +  " is not a member of the rowIds enumeration.");
		}
		return row;
	}

	
	#region Enums
	/// <summary>
	/// Values run implicitly from 0 (ACIDPROOF) to 36 (VAMPIRIC) and are the only link between a
	/// name and its row. Inserting, removing or reordering a member shifts every lookup after it
	/// unless the constructor's Add calls change the same way.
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
