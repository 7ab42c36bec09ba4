/*
 * Holds the localized chapter titles as a singleton table of twenty rows, Chapter0 to Chapter19,
 * each with eleven language columns. The private constructor adds the rows in rowIds order, and
 * every lookup casts an enum value to an int to index Rows. The enum order, rowNames and the order
 * of the Add calls must therefore stay aligned. A row returns its text by column name or by
 * position 0–10.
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
/// One chapter title in eleven languages, readable by name, by index or through the indexer.
/// </summary>
[Serializable]
public class ChapterDBRow : IGoogle2uRow
{
	/// <summary>
	/// Declaration order sets the index: English is 0 and _Manglish is 10.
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
	/// Each argument is trimmed, so all of them must be non-null, and stored titles have no
	/// surrounding whitespace.
	/// </summary>
	public ChapterDBRow(string __ID, string __English, string __Japanese, string __German, string __Spanish, string __Chinese, string __Italian, string __French, string __Korean, string __Portuguese, string __Russian, string __Manglish )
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
	/// One per language column, so the indexer accepts 0–10.
	/// </summary>
	public int Length
	{
		get{ return 11; }
	}
	
	/// <summary>
	/// For example, row[6] returns the French title.
	/// </summary>
	public string this[int i]
	{
		get { return GetStringDataByIndex(i); }
	}
	
	public string GetStringData(string colID)
	{
		string ret = string.Empty;
		
		// Column names must match exactly, including case. Anything else, including null, returns
		// an empty string.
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
		
		// Indexes below 0 or above 10 match no case and return an empty string.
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
		// Lists all eleven columns as "{Column : text} " pairs, ending with a trailing space.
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
/// The private constructor limits the table to the single instance exposed by Instance.
/// </summary>
public sealed class ChapterDB : IGoogle2uDB
{
	
	/// <summary>
	/// Entry i names Rows[i], and its text is the rowIds member whose value is i.
	/// </summary>
	public string[] rowNames = new string[] {
		"Chapter0",
		"Chapter1",
		"Chapter2",
		"Chapter3",
		"Chapter4",
		"Chapter5",
		"Chapter6",
		"Chapter7",
		"Chapter8",
		"Chapter9",
		"Chapter10",
		"Chapter11",
		"Chapter12",
		"Chapter13",
		"Chapter14",
		"Chapter15",
		"Chapter16",
		"Chapter17",
		"Chapter18",
		"Chapter19"};
	
	/// <summary>
	/// Filled only by the constructor. Positions must not shift, because IDs are used directly as
	/// indexes.
	/// </summary>
	public List<ChapterDBRow> Rows = new List<ChapterDBRow>();
	
	#region singleton code
	/// <summary>
	/// The first read builds the table through the nested class; later reads return the same
	/// object.
	/// </summary>
	public static ChapterDB Instance
	{
		get { return NestedChapterDB.instance; }
	}
	/// <summary>
	/// Creation waits until Instance is first read and happens only once, because the runtime runs
	/// static initialization a single time.
	/// </summary>
	private class NestedChapterDB
	{
		static NestedChapterDB() { }
		// explicit static constructor to tell C# compiler
		// not to mark type as beforefieldinit.
		internal static readonly ChapterDB instance = new ChapterDB();
	}
	#endregion

	/// <summary>
	/// The Add order defines each chapter's ID: the first call is Chapter0 at index 0, and so on.
	/// </summary>
	private ChapterDB()
	{
		// German, Spanish and Portuguese are empty in every row, so those columns return "".
		// Manglish repeats the English title.
		Rows.Add(new ChapterDBRow("Chapter0" , "Scavenger Danger" , "スカベンジャー" , "" , "" , "拾荒者的危机" , "La trappola dei saccheggiatori" , "Le piège des pillards" , "위험한약탈꾼" , "" , "Угроза стервятников" , "Scavenger Danger"));
		Rows.Add(new ChapterDBRow("Chapter1" , "Military Madness" , "軍隊の狂気" , "" , "" , "军队大混战" , "Follia militare" , "Folie militaire" , "군사의광기" , "" , "Военное безумие" , "Military Madness"));
		Rows.Add(new ChapterDBRow("Chapter2" , "Stunning Sight" , "衝撃の光景" , "" , "" , "邪恶眼球冲击" , "Vista mozzafiato" , "Une vue étourdissante" , "눈부신광경" , "" , "Ошеломляющее зрелище" , "Stunning Sight"));
		Rows.Add(new ChapterDBRow("Chapter3" , "Clunkers of Evil" , "おんぼろの悪魔" , "" , "" , "进击的机器人" , "Rottami malvagi" , "Ferraille diabolique" , "악의고물차" , "" , "Злобные развалюхи" , "Clunkers of Evil"));
		Rows.Add(new ChapterDBRow("Chapter4" , "Glazed Braaains" , "輝く頭脳" , "" , "" , "宇宙蜂群" , "Cervelli mielati" , "Ceeerveeaauux en bouillie" , "멍한뇌" , "" , "Глазированные мозгиии" , "Glazed Braaains"));
		Rows.Add(new ChapterDBRow("Chapter5" , "The Thinkerer" , "シンカラー" , "" , "" , "奇异的生物" , "La Sagacia" , "La Bricolo-Intello" , "생각하는자" , "" , "Изобретательница" , "The Thinkerer"));
		Rows.Add(new ChapterDBRow("Chapter6" , "Golden Gauntlet" , "金色のガントレット" , "" , "" , "金块之争" , "Piramide a dedalo dorata" , "La confrontation en or" , "황금건틀릿" , "" , "Золотая перчатка" , "Golden Gauntlet"));
		Rows.Add(new ChapterDBRow("Chapter7" , "Terrors Unleashed" , "広がる恐怖" , "" , "" , "恐怖来袭" , "Terrori scatenati" , "Les terreurs déchaînées" , "공포의해방" , "" , "Ужасы повсюду" , "Terrors Unleashed"));
		Rows.Add(new ChapterDBRow("Chapter8" , "Retronaut Attack" , "レトロノート攻撃" , "" , "" , "复古巨人的攻击" , "L'attacco dei Retronaut " , "L'Attaque des Rétronautes" , "시간여행자공격" , "" , "Атака ретронавтов" , "Retronaut Attack"));
		Rows.Add(new ChapterDBRow("Chapter9" , "Galactic Center" , "銀河の中心" , "" , "" , "银河之心" , "Centro Galattico" , "Le Centre galactique" , "은하의중심" , "" , "Галактический центр" , "Galactic Center"));
		Rows.Add(new ChapterDBRow("Chapter10" , "Feline Felons" , "お尋ねキャット" , "" , "" , "猫科罪犯" , "I Felons Felini" , "Félons félins" , "펠린펠론" , "" , "Собачьи правонарушители" , "Feline Felons"));
		Rows.Add(new ChapterDBRow("Chapter11" , "Quarantine Zone" , "隔離地帯" , "" , "" , "隔离地带" , "Zona di quarantena" , "Zone de quarantaine" , "격리구역" , "" , "Зона карантина" , "Quarantine Zone"));
		Rows.Add(new ChapterDBRow("Chapter12" , "Pirate Panic" , "海賊パニック" , "" , "" , "海盗恐慌" , "IL panico dei pirati" , "Panique pirate" , "해적패닉" , "" , "Пиратская паника" , "Pirate Panic"));
		Rows.Add(new ChapterDBRow("Chapter13" , "Star Scourge" , "スタースカージ" , "" , "" , "星际祸害" , "Flagello astrale" , "Désastre des astres" , "스타스커지" , "" , "Звездное наказание" , "Star Scourge"));
		Rows.Add(new ChapterDBRow("Chapter14" , "Paranoid Android" , "パラノイドアンドロイド" , "" , "" , "偏执机器人" , "Androide paranoico" , "Androïde paranoïaque" , "망가진안드로이드" , "" , "Андроид-параноик" , "Paranoid Android"));
		Rows.Add(new ChapterDBRow("Chapter15" , "Rocky Rumble" , "ロッキーランブル" , "" , "" , "巨岩隆隆" , "Boato Rupestre" , "Ronflement rocheux" , "록키럼블" , "" , "Грохот камней" , "Rocky Rumble"));
		Rows.Add(new ChapterDBRow("Chapter16" , "Fatal Flora" , "フェータルフローラ" , "" , "" , "致命植物" , "Flora fatale" , "Flore fatale" , "페이털플로라" , "" , "Смертельная флора" , "Fatal Flora"));
		Rows.Add(new ChapterDBRow("Chapter17" , "The Infernals" , "インフェルナル" , "" , "" , "炼狱" , "Gli infernali" , "Les Infernaux" , "불지옥" , "" , "Инферналы" , "The Infernals"));
		Rows.Add(new ChapterDBRow("Chapter18" , "Deep Space Dive" , "深宇宙ダイビング" , "" , "" , "深空潜航" , "Immersione nello spazio profondo" , "Plongée au fond de l'espace" , "우주심해" , "" , "Прыжок в глубокий космос" , "Deep Space Dive"));
		Rows.Add(new ChapterDBRow("Chapter19" , "Negasaur Revenge" , "ネガサウルスの復讐" , "" , "" , "尼格索的复仇" , "Negasaur Vendicativo" , "Vengeance du négosaure" , "네가사우르스의복수" , "" , "Месть негазавров" , "Negasaur Revenge"));
	}

	/// <summary>
	/// Parses the name and indexes Rows with its value. For example, "Chapter12" becomes 12 and
	/// returns the "Pirate Panic" row.
	/// </summary>
	public IGoogle2uRow GetGenRow(string in_RowString)
	{
		IGoogle2uRow row = null;
		try {
			// A numeric string such as "12" parses to the same row. Bad names, null and
			// out-of-range numbers throw ArgumentException or a subclass, which is caught below.
			row = Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)];
		} catch (System.ArgumentException) {
			Debug.LogError(in_RowString +  " is not a member of the rowIds enumeration.");
		}
		// Returns null after logging when the name could not be resolved.
		return row;
	}


	/// <summary>
	/// Uses the enum value directly as the list index and returns the row as the interface type.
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
	/// Same lookup, but returns the concrete row type so its fields can be read without a cast.
	/// </summary>
	public ChapterDBRow GetRow(rowIds in_RowID)
	{
		ChapterDBRow row = null;
		try {
			row = Rows[(int)in_RowID];
		} catch (System.Collections.Generic.KeyNotFoundException e){
			Debug.LogError(in_RowID + " not found: " + e.Message);
		}
		return row;
	}
	
	public ChapterDBRow GetRow(string in_RowString)
	{
		ChapterDBRow row = null;
		try {
			// Parses and recovers as in GetGenRow(string), logging and returning null on failure.
			row = Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)];
		} catch (System.ArgumentException) {
			Debug.LogError(in_RowString +  " is not a member of the rowIds enumeration.");
		}
		return row;
	}

	
	#region Enums
	/// <summary>
	/// Chapter0 through Chapter19 take the values 0–19, which match both their numeric suffixes and
	/// their positions in Rows.
	/// </summary>
	public enum rowIds
	{ 
		Chapter0,
		Chapter1,
		Chapter2,
		Chapter3,
		Chapter4,
		Chapter5,
		Chapter6,
		Chapter7,
		Chapter8,
		Chapter9,
		Chapter10,
		Chapter11,
		Chapter12,
		Chapter13,
		Chapter14,
		Chapter15,
		Chapter16,
		Chapter17,
		Chapter18,
		Chapter19
	}
	#endregion
	

}
}
