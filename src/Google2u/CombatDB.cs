/*
 * Provides combat labels and messages in eleven languages: CombatDBRow stores one trimmed string
 * per language, and CombatDB keeps thirteen such rows in a list behind a single shared instance.
 * The list is filled in rowIds order, which lets lookups turn an enum value, or a name parsed into
 * one, straight into a list index. Unknown names are logged and produce null rather than an
 * exception. Rows can then be read by column position or column name, each falling back to an
 * empty string for an unknown column.
 */
using UnityEngine;
using System.Collections.Generic;		// Needed for lists

namespace Google2u
{
	[System.Serializable]
	public class CombatDBRow : IGoogle2uRow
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
		/// Leading and trailing whitespace is removed from every value, so " WAVE " would be stored
		/// as "WAVE"; __ID is dropped, and a null argument throws on its Trim call.
		/// </summary>
		public CombatDBRow(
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
		/// Fixed at eleven, one per language field; it does not change with how many cells in a row
		/// are blank.
		/// </summary>
		public int Length{
			get{ return 11; }
		}

		/// <summary>
		/// Forwards to GetStringDataByIndex, so row[1] is the _Japanese value and row[11] is an
		/// empty string rather than an error.
		/// </summary>
		public string this[int i] {
			get {
				return GetStringDataByIndex(i);
			}
		}
		
		/// <summary>
		/// Positions follow the field order, so for the Name row index 0 returns "NAME" and index 9
		/// returns "ИМЯ".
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
		/// Column names are the field names without the leading underscore, matched exactly;
		/// anything else leaves el empty.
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
	/// Concatenates every column as "{Language : text} " in field order, so blank cells still
	/// appear, for example "{German : } ".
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

public sealed class CombatDB : IGoogle2uDB
{
	/// <summary>
	/// Thirteen names in rowIds order; rowNames[i] spells enum value i.
	/// </summary>
	public string[] rowNames = 
	{
			"Energy",
			"InsufficientEnergy",
			"Wave",
			"Warning",
			"BossBattle",
			"Name",
			"Weakness",
			"DangerLevel",
			"Score",
			"NoTarget",
			"PanicMode",
			"Resist",
			"Immune",
	};

	public enum rowIds           // I use enums to guarantee consistency between this code and the spreadsheet
	{
		Energy,
		InsufficientEnergy,
		Wave,
		Warning,
		BossBattle,
		Name,
		Weakness,
		DangerLevel,
		Score,
		NoTarget,
		PanicMode,
		Resist,
		Immune
	}

	/// <summary>
	/// Row keys and displayed text can differ: rowIds.Score is 8 and Rows[8] holds "Total Damage"
	/// as its English text.
	/// </summary>
	public List<CombatDBRow> Rows = new List<CombatDBRow>();

    public static CombatDB Instance
    {
        get
        {
            return NestedCombatDB.instance;
        }
    }

	/// <summary>
	/// German, Spanish and Portuguese are blank in every row added here, so those columns return
	/// empty strings for every key.
	/// </summary>
	private CombatDB()
    {
		Rows.Add(new CombatDBRow("Energy", "ENERGY", "エネルギー", "", "", "能量", "ENERGIA del vigore", "ÉNERGIE", "에너지", "", "ЭНЕРГИЯ", "ENERGY"));
		Rows.Add(new CombatDBRow("InsufficientEnergy", "INSUFFICIENT ENERGY", "エネルギー不足", "", "", "能量不足", "ENERGIA INSUFFICIENTE", "ÉNERGIE INSUFFISANTE", "에너지부족", "", "НЕДОСТАТОЧНО ЭНЕРГИИ", "NOT ENOUGH ENERGY"));
		Rows.Add(new CombatDBRow("Wave", "WAVE", "WAVE", "", "", "波次", "ONDATA", "VAGUE", "웨이브", "", "ВОЛНА", "WAVE"));
		Rows.Add(new CombatDBRow("Warning", "WARNING", "WARNING", "", "", "警告", "ATTENZIONE", "ATTENTION", "경고", "", "ПРЕДУПРЕЖДЕНИЕ", "BAHAYA"));
		Rows.Add(new CombatDBRow("BossBattle", "BOSS BATTLE", "BOSS BATTLE", "", "", "头目战", "Battaglia del BOSS", "COMBAT DE BOSS", "보스전투", "", "БОЙ С БОССОМ", "BOSS BATTLE LEH"));
		Rows.Add(new CombatDBRow("Name", "NAME", "名前", "", "", "名称", "NOME", "NOM", "이름", "", "ИМЯ", "NAMA"));
		// Only English and Manglish carry text in this row; its other nine columns are blank.
		Rows.Add(new CombatDBRow("Weakness", "WEAKNESS", "", "", "", "", "", "", "", "", "", "WEAKNESS"));
		Rows.Add(new CombatDBRow("DangerLevel", "Danger Level", "危険レベル", "", "", "危险等级", "Livello di pericolo", "Niveau de danger", "위험레벨", "", "Уровень опасности", "Danger Level"));
		Rows.Add(new CombatDBRow("Score", "Total Damage", "合計ダメージ", "", "", "总伤害", "Danno totale", "Dégâts totaux", "총피해량", "", "Общий урон", "Total Damage"));
		Rows.Add(new CombatDBRow("NoTarget", "No target found", "ターゲットが見つかりません", "", "", "未发现目标", "Nessun obiettivo trovato", "Aucune cible trouvée", "발견된대상없음", "", "Цель не найдена", "Nothing to tembak"));
		Rows.Add(new CombatDBRow("PanicMode", "Panic Mode", "混乱状態", "", "", "混乱状态", "Modalità panico", "Mode panique", "혼란모드", "", "Режим паники", "Panik Mode"));
		Rows.Add(new CombatDBRow("Resist", "Resist", "耐性", "", "", "抵抗", "Resistenza", "Résistance", "저항하다", "", "Сопротивление", "Resist"));
		Rows.Add(new CombatDBRow("Immune", "Immune", "無効", "", "", "免疫", "Immune", "Immunité", "면역이 된", "", "Иммунитет", "Immune"));
	}
	
	public IGoogle2uRow GetGenRow(string in_RowString)
	{
		IGoogle2uRow row = null;
		try
		{
			// Enum.Parse turns "Warning" into rowIds.Warning, value 3, and Rows[3] is the WARNING
			// row; a misspelt or differently cased name throws ArgumentException, is logged, and
			// null comes back.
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
			// The cast gives the index directly, so rowIds.Immune returns Rows[12], the last row.
			row = Rows[(int)in_RowID];
		}
		catch(System.Collections.Generic.KeyNotFoundException e)
		{
			Debug.LogError(in_RowID + " not found: " + e.Message);
		}
		return row;
	}
	
	/// <summary>
	/// Returns the concrete CombatDBRow, so language fields can be read without casting from
	/// IGoogle2uRow.
	/// </summary>
	public CombatDBRow GetRow(rowIds in_RowID)
	{
		CombatDBRow row = null;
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

	public CombatDBRow GetRow(string in_RowString)
	{
		CombatDBRow row = null;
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
		
    class NestedCombatDB
    {
        // Explicit Static constructor to tell C# compiler
        // not to mark type as beforefieldinit
        static NestedCombatDB()
        {
        }

        /// <summary>
        /// Built on the first read of CombatDB.Instance; the private constructor leaves this as the
        /// only instance.
        /// </summary>
        internal static readonly CombatDB instance = new CombatDB();
    }
}
}
