/*
 * Stores the localised description text for each tech category and serves it by row and by
 * language. TechDescriptionDBRow holds one trimmed string per language, readable by column
 * position through the indexer or by language name. TechDescriptionDB builds four such rows once,
 * in the order of its rowIds enum, behind a lazily created singleton. A caller picks a row by name
 * or enum, then a column; for example, GetRow("Boom").GetStringData("French") gives "Amplifie
 * l'explosion des blocs BOUM.".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Google2u;

namespace Google2u
{
/// <summary>
/// Marked Serializable so Unity can serialise its public language fields.
/// </summary>
[System.Serializable]
public class TechDescriptionDBRow : IGoogle2uRow
{
    /// <summary>
    /// Eleven language columns, indexed from 0 (English) to 10 (Manglish) as in
    /// GetStringDataByIndex.
    /// </summary>
    public int Length { get { return 11; } }
    public string this[int i] { get { return GetStringDataByIndex(i); } }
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
	/// The __ID argument is accepted but not stored, so a row does not know its own name; its
	/// position in the owning table is the only link. Every argument is trimmed, so each must be
	/// non-null or Trim throws NullReferenceException.
	/// </summary>
	public TechDescriptionDBRow(string __ID, string __English, string __Japanese, string __German, string __Spanish, string __Chinese, string __Italian, string __French, string __Korean, string __Portuguese, string __Russian, string __Manglish)
	{
        _English = __English.Trim();
        _Japanese = __Japanese.Trim();
        _German = __German.Trim();
        _Spanish = __Spanish.Trim();
        _Chinese = __Chinese.Trim();
        _Italian = __Italian.Trim();
        _French = __French.Trim();
        _Korean = __Korean.Trim();
        _Portuguese = __Portuguese.Trim();
        _Russian = __Russian.Trim();
        _Manglish = __Manglish.Trim();
	}
    
    public string GetStringDataByIndex(int index)
    {
        // Any index outside 0–10, including negatives, matches no branch and returns this empty
        // string rather than throwing.
        string ret = string.Empty;

        if (index == 0)
            ret = _English.ToString();
        else if (index == 1)
            ret = _Japanese.ToString();
        else if (index == 2)
            ret = _German.ToString();
        else if (index == 3)
            ret = _Spanish.ToString();
        else if (index == 4)
            ret = _Chinese.ToString();
        else if (index == 5)
            ret = _Italian.ToString();
        else if (index == 6)
            ret = _French.ToString();
        else if (index == 7)
            ret = _Korean.ToString();
        else if (index == 8)
            ret = _Portuguese.ToString();
        else if (index == 9)
            ret = _Russian.ToString();
        else if (index == 10)
            ret = _Manglish.ToString();

        return ret;
    }

    public string GetStringData(string colID)
    {
        // Matching is exact and case-sensitive: "english" or an unknown language falls through and
        // returns an empty string.
        string ret = string.Empty;

        if (colID == "English")
            ret = _English.ToString();
        else if (colID == "Japanese")
            ret = _Japanese.ToString();
        else if (colID == "German")
            ret = _German.ToString();
        else if (colID == "Spanish")
            ret = _Spanish.ToString();
        else if (colID == "Chinese")
            ret = _Chinese.ToString();
        else if (colID == "Italian")
            ret = _Italian.ToString();
        else if (colID == "French")
            ret = _French.ToString();
        else if (colID == "Korean")
            ret = _Korean.ToString();
        else if (colID == "Portuguese")
            ret = _Portuguese.ToString();
        else if (colID == "Russian")
            ret = _Russian.ToString();
        else if (colID == "Manglish")
            ret = _Manglish.ToString();
        
        return ret;
    }

    public override string ToString()
    {
		// Produces "{English : ...} {Japanese : ...} " and so on for all eleven columns, each
		// group followed by a space, including a trailing one. Empty cells show as "{German : } ".
		string str = string.Empty;
        str += "{English : " + this._English.ToString() + "} ";
		str += "{Japanese : " + this._Japanese.ToString() + "} ";
		str += "{German : " + this._German.ToString() + "} ";
		str += "{Spanish : " + this._Spanish.ToString() + "} ";
		str += "{Chinese : " + this._Chinese.ToString() + "} ";
		str += "{Italian : " + this._Italian.ToString() + "} ";
		str += "{French : " + this._French.ToString() + "} ";
		str += "{Korean : " + this._Korean.ToString() + "} ";
		str += "{Portuguese : " + this._Portuguese.ToString() + "} ";
		str += "{Russian : " + this._Russian.ToString() + "} ";
		str += "{Manglish : " + this._Manglish.ToString() + "} ";
        
		return str;
    }
}

public sealed class TechDescriptionDB : IGoogle2uDB
{
    /// <summary>
    /// Parallel to rowIds and to the constructor's Add order; index 0 is the all-empty Null row.
    /// </summary>
    public string[] rowNames = new string[4] {"Null","Life","Boom","Plasma"};
    public enum rowIds { Null = 0, Life = 1, Boom = 2, Plasma = 3 };
    /// <summary>
    /// Position i holds the row for rowIds value i, so GetRow(rowIds.Plasma) returns Rows[3].
    /// </summary>
    public List<TechDescriptionDBRow> Rows = new List<TechDescriptionDBRow>();
    #region Singleton Property

    public static TechDescriptionDB Instance { 
        get { return NestedTechDescriptionDB.instance; } 
    } 
    
    /// <summary>
    /// The nested holder defers building the four rows until Instance is first read, and type
    /// initialisation runs that once.
    /// </summary>
    class NestedTechDescriptionDB { 
        //necessary for instantiation of singleton 
        static NestedTechDescriptionDB()
        {
        } 
        internal static readonly TechDescriptionDB instance = new TechDescriptionDB();
    } 

    #endregion

    #region Constructor
    private TechDescriptionDB()
    {
        // Placeholder at index 0 so that Life, Boom and Plasma sit at 1, 2 and 3 as the enum
        // requires; every language cell is empty.
        Rows.Add(new TechDescriptionDBRow("Null","","","","","","","","","","",""));
        Rows.Add(new TechDescriptionDBRow("Life","Boosts healing power from LIFE blocks.","ライフブロックの治癒力を強化。","","","提升生命方块的治愈强度。","Aumenta il potere di guarigione dai blocchi VITALI.","Augmente les soins obtenus dans les blocs de VIE.","생명블록의치유력을향상시킵니다.","","Увеличивает целительную силу блоков ЖИЗНИ.","Boosts healing power from LIFE blocks."));
        Rows.Add(new TechDescriptionDBRow("Boom","Boosts explosive power from BOOM blocks.","ボムブロックの爆発力を強化。","","","提升爆炸方块的爆破强度。","Aumenta la potenza esplosiva dai blocchi esplosivi BOOM.","Amplifie l'explosion des blocs BOUM.","붐블록의폭발력을향상시킵니다.","","Увеличивает взрывчатую силу БУМ-блоков.","Boosts explosive power from BOOM blocks."));
        Rows.Add(new TechDescriptionDBRow("Plasma","Boosts damage for projectiles spawned from breaking NEUTRAL blocks.","ニュートラルブロックの破壊で生じるミサイルのダメージ力を強化。","","","提升破坏中性方块后发出的飞弹的伤害。","Aumenta il danno dei proiettili generati dalla rottura dai blocchi NEUTRI.","Augmente les dégâts des projections émises par la destruction des blocs NEUTRES.","일반블록파괴시생성되는투사체의피해량을향상시킵니다.","","Увеличивает урон от снарядов при разрушении НЕЙТРАЛЬНЫХ блоков.","Boosts damage for projectiles spawned from breaking NEUTRAL blocks."));
    }
    #endregion

    /// <summary>
    /// Parses case-sensitively to rowIds and indexes Rows. Unknown or null names, and numeric
    /// strings past index 3, all end in the ArgumentException handler, which logs and returns null.
    /// </summary>
    public IGoogle2uRow GetGenRow(string in_RowString)
    {
        IGoogle2uRow p = null;

        try
        {
            p = TechDescriptionDB.Instance.Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)];
        }
        catch (ArgumentException)
        {
            Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
        }
        return p;
    }

    /// <summary>
    /// Uses the enum value directly as the list index, without parsing.
    /// </summary>
    public IGoogle2uRow GetGenRow(rowIds in_RowID)
    {
        IGoogle2uRow p = null;

        try
        {
            p= TechDescriptionDB.Instance.Rows[(int)in_RowID];
        }
        catch (KeyNotFoundException e)
        {
            Debug.LogError(in_RowID+" not found: "+e.Message);
        }
        return p;
    }
    public TechDescriptionDBRow GetRow(rowIds in_RowID)
    {
        TechDescriptionDBRow p = null;

        try
        {
            p= TechDescriptionDB.Instance.Rows[(int)in_RowID];
        }
        catch (KeyNotFoundException e)
        {
            Debug.LogError(in_RowID+" not found: "+e.Message);
        }
        return p;
    }
    
    /// <summary>
    /// Typed version of the string lookup; for example, "Life" parses to 1 and returns the
    /// healing-power description row.
    /// </summary>
    public TechDescriptionDBRow GetRow(string in_RowString)
    {
        TechDescriptionDBRow p = null;

        try
        {
            p = TechDescriptionDB.Instance.Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)];
        }
        catch (ArgumentException)
        {
            Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
        }
        return p;
    }
}
}
