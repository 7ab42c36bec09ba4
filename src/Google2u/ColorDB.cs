/*
 * Defines a row of eleven per-language strings and a shared table of colour names built from such
 * rows. ColorDBRow trims its inputs at construction and can then be read by column position, by
 * column name, or dumped whole through ToString. ColorDB appends its rows in rowIds order so an
 * enum value's integer selects its row, and its string lookups log and return null when a name is
 * not an enum member. The table is created once, the first time Instance is read.
 */
using UnityEngine;
using System.Collections.Generic;		// Needed for lists

namespace Google2u
{
	[System.Serializable]
	public class ColorDBRow : IGoogle2uRow
	{
		public string _English          ;
		public string _Japanese         ;
		public string _German           ;
		public string _Spanish          ;
		public string _Chinese          ;
		public string _Italian          ;
		public string _French           ;
		public string _Korean           ;
		public string _Portuguese       ;
		public string _Russian          ;
		public string _Manglish         ;
		
		/// <summary>
		/// __ID is taken but not stored, so a row does not know its own name; its identity is only
		/// its place in ColorDB.Rows. Every other argument must be non-null, since Trim is called
		/// on each.
		/// </summary>
		public ColorDBRow(
			string __ID,
			string __English          ,
			string __Japanese         ,
			string __German           ,
			string __Spanish          ,
			string __Chinese          ,
			string __Italian          ,
			string __French           ,
			string __Korean           ,
			string __Portuguese       ,
			string __Russian          ,
			string __Manglish         )
		{

			_English 	   	= __English          	.Trim();
			_Japanese	   	= __Japanese         	.Trim();
			_German		   	= __German           	.Trim();
			_Spanish	   	= __Spanish          	.Trim();
			_Chinese	   	= __Chinese          	.Trim();
			_Italian	   	= __Italian          	.Trim();
			_French		   	= __French           	.Trim();
			_Korean		   	= __Korean           	.Trim();
			_Portuguese	   	= __Portuguese       	.Trim();
			_Russian	   	= __Russian          	.Trim();
			_Manglish	   	= __Manglish         	.Trim();
		}
		
		/// <summary>
		/// Equals the number of cases in GetStringDataByIndex, so indexes 0 to Length - 1 visit
		/// every column once.
		/// </summary>
		public int Length{
			get{ return 11; }
		}

		public string this[int i] {
			get {
				return GetStringDataByIndex(i);
			}
		}
		
		/// <summary>
		/// Index order follows the constructor's parameters after __ID, English at 0 through
		/// Manglish at 10; any other index falls through the switch and yields an empty string
		/// instead of throwing.
		/// </summary>
		public string GetStringDataByIndex(int index)
		{
			string el = string.Empty;
			switch(index)
				{
					case 0:		el = _English          	.ToString(); break;
					case 1:		el = _Japanese         	.ToString(); break;
					case 2:		el = _German           	.ToString(); break;
					case 3:		el = _Spanish          	.ToString(); break;
					case 4:		el = _Chinese          	.ToString(); break;
					case 5:		el = _Italian          	.ToString(); break;
					case 6:		el = _French           	.ToString(); break;
					case 7:		el = _Korean           	.ToString(); break;
					case 8:		el = _Portuguese       	.ToString(); break;
					case 9:		el = _Russian          	.ToString(); break;
					case 10:		el = _Manglish         	.ToString(); break;
				}
			return el;
		}
		
		/// <summary>
		/// The match is exact and case-sensitive, so "english" or an unknown column returns an
		/// empty string, indistinguishable from a blank cell.
		/// </summary>
		public string GetStringData(string colID)
		{
			string el = string.Empty;
			switch(colID)
		{
					case "English"          :		el = _English          	.ToString(); break;
					case "Japanese"         :		el = _Japanese         	.ToString(); break;
					case "German"           :		el = _German           	.ToString(); break;
					case "Spanish"          :		el = _Spanish          	.ToString(); break;
					case "Chinese"          :		el = _Chinese          	.ToString(); break;
					case "Italian"          :		el = _Italian          	.ToString(); break;
					case "French"           :		el = _French           	.ToString(); break;
					case "Korean"           :		el = _Korean           	.ToString(); break;
					case "Portuguese"       :		el = _Portuguese       	.ToString(); break;
					case "Russian"          :		el = _Russian          	.ToString(); break;
					case "Manglish"         :		el = _Manglish         	.ToString(); break;
			}
		return el;
		}
		
	/// <summary>
	/// For the RED row this produces "{English : Red} {Japanese : 赤} {German : } ..." and ends with
	/// a space after the last brace.
	/// </summary>
	public override string ToString()
    {
        return  string.Empty
+ "{English : " + _English          	.ToString() + "} "
+ "{Japanese : " + _Japanese         	.ToString() + "} "
+ "{German : " + _German           	.ToString() + "} "
+ "{Spanish : " + _Spanish          	.ToString() + "} "
+ "{Chinese : " + _Chinese          	.ToString() + "} "
+ "{Italian : " + _Italian          	.ToString() + "} "
+ "{French : " + _French           	.ToString() + "} "
+ "{Korean : " + _Korean           	.ToString() + "} "
+ "{Portuguese : " + _Portuguese       	.ToString() + "} "
+ "{Russian : " + _Russian          	.ToString() + "} "
+ "{Manglish : " + _Manglish         	.ToString() + "} "
;
	}
}

public sealed class ColorDB : IGoogle2uDB
{
	public string[] rowNames = 
	{
			"NONE",
			"RED",
			"GREEN",
			"BLUE",
			"YELLOW",
			"PURPLE",
	};

	public enum rowIds           // I use enums to guarantee consistency between this code and the spreadsheet
	{
		NONE,
		RED,
		GREEN,
		BLUE,
		YELLOW,
		PURPLE
	}

	/// <summary>
	/// Index 0 is NONE, whose cells are filled rather than blank, followed by RED at 1 through
	/// PURPLE at 5.
	/// </summary>
	public List<ColorDBRow> Rows = new List<ColorDBRow>();

    public static ColorDB Instance
    {
        get
        {
            return NestedColorDB.instance;
        }
    }

	/// <summary>
	/// Argument order in each call is name, then English, Japanese, German, Spanish, Chinese,
	/// Italian, French, Korean, Portuguese, Russian and Manglish; a value put in the wrong slot is
	/// stored under the wrong language without any error.
	/// </summary>
	private ColorDB()
    {
		Rows.Add(new ColorDBRow("NONE", "NONE", "なし", "NONE", "NONE", "NONE", "NESSUNA", "NONE", "なし", "Nenhum", "NONE", "NONE"));
		Rows.Add(new ColorDBRow("RED", "Red", "赤", "", "", "红", "Rossa", "Rouge", "赤", "Vermelho", "Красный", "Merah"));
		Rows.Add(new ColorDBRow("GREEN", "Green", "緑", "", "", "绿", "Verde", "Vert", "緑", "Verde", "Зеленый", "Hijau"));
		Rows.Add(new ColorDBRow("BLUE", "Blue", "青", "", "", "蓝", "Blu", "Bleu", "青", "Azul", "Синий", "Biru"));
		Rows.Add(new ColorDBRow("YELLOW", "Yellow", "黄", "", "", "黄", "Gialla", "Jaune", "黄", "Amarelo", "Желтый", "Kuning"));
		Rows.Add(new ColorDBRow("PURPLE", "Purple", "紫", "", "", "紫", "Viola", "Violet", "紫", "Roxo", "Фиолетовый", "Purpur"));
	}
	
	public IGoogle2uRow GetGenRow(string in_RowString)
	{
		IGoogle2uRow row = null;
		try
		{
			// Parsing "BLUE" yields rowIds.BLUE, whose value 3 selects Rows[3]; "blue" fails
			// because Enum.Parse is case-sensitive here, and the handler logs it and leaves row
			// null.
			row = Rows[(int)System.Enum.Parse(typeof(rowIds), in_RowString)];
		}
		catch(System.ArgumentException)
		{
			Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
		}
		return row;
	}
	
	public IGoogle2uRow GetGenRow(rowIds in_RowID)
	{
		IGoogle2uRow row = null;
		try
		{
			// Relies on the constructor's ordering, so rowIds.YELLOW (4) returns the yellow row.
			row = Rows[(int)in_RowID];
		}
		catch(System.Collections.Generic.KeyNotFoundException e)
		{
			Debug.LogError(in_RowID + " not found: " + e.Message);
		}
		return row;
	}
	
	public ColorDBRow GetRow(rowIds in_RowID)
	{
		ColorDBRow row = null;
		try
		{
			row = Rows[(int)in_RowID];
		}
		catch(System.Collections.Generic.KeyNotFoundException e)
		{
			Debug.LogError(in_RowID + " not found: " + e.Message);
		}
		return row;
	}

	/// <summary>
	/// Typed twin of GetGenRow(string): same parsing, same null result for a name outside rowIds.
	/// </summary>
	public ColorDBRow GetRow(string in_RowString)
	{
		ColorDBRow row = null;
		try
		{
			row = Rows[(int)System.Enum.Parse(typeof(rowIds), in_RowString)];
		}
		catch(System.ArgumentException)
		{
			Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
		}
		return row;
	}
		
    class NestedColorDB
    {
        // Explicit Static constructor to tell C# compiler
        // not to mark type as beforefieldinit
        static NestedColorDB()
        {
        }

        /// <summary>
        /// No other code can build a ColorDB because its constructor is private, so this field
        /// holds the only instance.
        /// </summary>
        internal static readonly ColorDB instance = new ColorDB();
    }
}
}
