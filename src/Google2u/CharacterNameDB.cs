/*
 * Holds a fixed table of character names across several languages and serves it through one shared
 * instance. The private constructor appends rows in the same order as rowIds, so an enum value's
 * integer is also that row's index in Rows. Lookups take either an enum value or its name as a
 * string, and return the typed row or the same row as IGoogle2uRow. The instance is created once,
 * on the first read of Instance.
 */
using UnityEngine;
using System.Collections.Generic;		// Needed for lists

namespace Google2u
{
public sealed class CharacterNameDB : IGoogle2uDB
{
    /// <summary>
    /// Same names as rowIds in the same order, so rowNames[i] is the text of enum value i; a new
    /// character has to be added here, to the enum and to the constructor.
    /// </summary>
    public string[] rowNames = 
    {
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
			"Duane",
    };
    
    public enum rowIds           // I use enums to guarantee consistency between this code and the spreadsheet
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
    
    /// <summary>
    /// Position is the key: Rows[0] is the Null row and Rows[23] is Duane, matching rowIds.Duane's
    /// value of 23.
    /// </summary>
    public List<CharacterNameDBRow> Rows = new List<CharacterNameDBRow>();
    
    public static CharacterNameDB Instance
    {
        get
        {
            return NestedCharacterNameDB.instance;
        }
    }

    /// <summary>
    /// Reordering or inserting a line here without the same change to rowIds shifts every later
    /// row, so enum lookups would return the wrong character.
    /// </summary>
    private CharacterNameDB()
    {
		// The first argument is the row name; this placeholder repeats it once and leaves the
		// other ten values empty.
		Rows.Add(new CharacterNameDBRow("Null", "Null", "", "", "", "", "", "", "", "", "", ""));
		Rows.Add(new CharacterNameDBRow("Buddy", "Buddy", "バディ", "", "", "巴迪", "Buddy", "Buddy", "버디", "Colega", "Дружок", "Buddie"));
		Rows.Add(new CharacterNameDBRow("Chloe", "Chloe", "クロエ", "", "", "克洛伊", "Chloe", "Chloé", "클로이", "Chloe", "Хлоя", "Kloe"));
		Rows.Add(new CharacterNameDBRow("Sparky", "Sparky", "スパーキー", "", "", "斯巴奇", "Sparky", "Étincelle", "스파키", "Faísca", "Спарки", "Lobot"));
		Rows.Add(new CharacterNameDBRow("Boaris", "Boaris", "ボラリス", "", "", "博瑞斯", "Boaris", "Porcivan", "보리스", "Javalix", "Боарис", "Haram"));
		Rows.Add(new CharacterNameDBRow("Cluck", "Cluck", "クラック", "", "", "克拉克", "Cluck", "Cocot", "클럭", "Cacarejo", "Кудах", "Ah Yam"));
		Rows.Add(new CharacterNameDBRow("Bubbles", "Bubbles", "バブルス", "", "", "巴勃斯", "Bubbles", "Bubulles", "버블스", "Bolhas", "Пузырь", "Ikan"));
		Rows.Add(new CharacterNameDBRow("Aura", "Aura", "オーラ", "", "", "奥拉", "Aura", "Aura", "오라", "Aura", "Аура", "Ora"));
		Rows.Add(new CharacterNameDBRow("Fury", "Fury", "フューリー", "", "", "法瑞", "Fury", "Furie", "퓨리", "Fúria", "Фьюри", "Amok"));
		Rows.Add(new CharacterNameDBRow("Hurg", "Hurg", "ハーグ", "", "", "赫格", "Hurg", "Hurg", "허그", "Hurg", "Херг", "Hug"));
		Rows.Add(new CharacterNameDBRow("Lucy", "Lucy", "ルーシー", "", "", "露西", "Lucy", "Lucy", "루시", "Lúcia", "Люси", "Amoi"));
		Rows.Add(new CharacterNameDBRow("Scorch", "Scorch", "スコーチ", "", "", "司各奇", "Scorch", "Ardant", "스코치", "Tostado", "Факел", "Skoch"));
		Rows.Add(new CharacterNameDBRow("Quad", "Quad", "クアッド", "", "", "奎德", "Quad", "Quad", "쿼드", "Quadra", "Квад", "IT"));
		Rows.Add(new CharacterNameDBRow("Scratch", "Scratch", "スクラッチ", "", "", "斯科拉奇", "Scratch", "Griffu", "스크래치", "Arranhão", "Царап", "Comel"));
		Rows.Add(new CharacterNameDBRow("Steambot", "Steambot", "スチームボット", "", "", "斯迪姆博特", "Steambot", "Vapobot", "스팀보트", "Vaporbô", "Паробот", "Steamboat"));
		Rows.Add(new CharacterNameDBRow("VirtuOS", "VirtuOS", "ヴィルツOS", "", "", "维图奥斯", "VirtuOS", "VirtuOS", "버츄OS", "VirtuOS", "ВиртуОЗ", "iRobot"));
		Rows.Add(new CharacterNameDBRow("Flubbs", "Flubbs", "フラブス", "", "", "弗拉布斯", "Flubbs", "Cebulbe", "플럽스", "Flubbs", "Флаббс", "Bakteria"));
		Rows.Add(new CharacterNameDBRow("Kurt", "Kurt", "クルト", "", "", "库尔特", "Kurt", "Kurt", "커트", "Kurt", "Курт", "Kowboi"));
		Rows.Add(new CharacterNameDBRow("Shade", "Shade", "シェード", "", "", "谢德", "Shade", "Inspectre", "셰이드", "Sombra", "Шейд", "Hantu"));
		Rows.Add(new CharacterNameDBRow("Ziggee", "Ziggee", "ジギー", "", "", "齐格", "Ziggee", "Ziggee", "지기", "Ziggee", "Зигги", "Ziggee"));
		Rows.Add(new CharacterNameDBRow("Vicky", "Vicky", "ビッキー", "", "", "薇琪", "Vicky", "Vicky", "비키", "Vicky", "Викки", "Viki"));
		Rows.Add(new CharacterNameDBRow("MIDI", "MIDI", "MIDI", "", "", "MIDI", "MIDI", "MIDI", "MIDI", "MIDI", "MIDI", "MIDI"));
		Rows.Add(new CharacterNameDBRow("Duke", "Duke", "公爵", "", "", "公爵", "Duca", "Duc", "왕자", "Duque", "rерцог", "DUKE"));
		Rows.Add(new CharacterNameDBRow("Duane", "Duane", "ドウェイン", "", "", "德韦恩", "Dwayne", "Dwayne", "드웨인", "Dwayne", "Дуэйн", ""));
	}
	
	/// <summary>
	/// Enum.Parse matches names case-sensitively and its result is used as the index, so "Chloe"
	/// gives 2 and the Chloe row, while "chloe" throws ArgumentException, which is logged, and null
	/// is returned.
	/// </summary>
	public IGoogle2uRow GetGenRow(string in_RowString)
	{
		IGoogle2uRow row = null;
		try
		{
			// A null string or a numeric one such as "99" also ends up in the handler: the first
			// throws ArgumentNullException, the second parses to an undefined value whose index
			// throws ArgumentOutOfRangeException, and both derive from ArgumentException.
			row = Rows[(int)System.Enum.Parse(typeof(rowIds), in_RowString)];
		}
		catch(System.ArgumentException)
		{
			Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
		}
		return row;
	}
	
	/// <summary>
	/// Indexes Rows directly by the enum's integer value, so rowIds.Kurt (17) returns the Kurt row.
	/// </summary>
	public IGoogle2uRow GetGenRow(rowIds in_RowID)
	{
		IGoogle2uRow row = null;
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
	
	public CharacterNameDBRow  GetRow(rowIds in_RowID)
	{
		CharacterNameDBRow  row = null;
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
	/// Returns null after logging when the name is not a rowIds member, so callers should check the
	/// result.
	/// </summary>
	public CharacterNameDBRow  GetRow(string in_RowString)
	{
		CharacterNameDBRow  row = null;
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
		
    class NestedCharacterNameDB
    {
        // Explicit Static constructor to tell C# compiler
        // not to mark type as beforefieldinit
        static NestedCharacterNameDB()
        {
        }

        /// <summary>
        /// Created when Instance is first read rather than at program start, and the runtime runs
        /// this initializer only once even if several threads arrive together.
        /// </summary>
        internal static readonly CharacterNameDB instance = new CharacterNameDB();
    }
}
}
