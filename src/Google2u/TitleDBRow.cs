/*
 * Represents one row of a title table as eleven trimmed language strings, English through
 * Manglish. Each string is readable by column position through the indexer or by language name
 * through GetStringData. ToString renders every column as a labelled, brace-wrapped group.
 */
using System;
using UnityEngine;
using Google2u;

namespace Google2u
{
[System.Serializable]
public class TitleDBRow : IGoogle2uRow
{
    /// <summary>
    /// Columns run from 0 (English) to 10 (Manglish), in the same order GetStringDataByIndex uses.
    /// </summary>
    public int Length { get { return 11; } }
    public string this[int i] { get { return GetStringDataByIndex(i); } }
    /// <summary>
    /// Field order mirrors both the constructor arguments and the index order used below.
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
	/// __ID is not kept; the row is identified only by where its table stores it. Each argument is
	/// trimmed on the way in, so passing null throws NullReferenceException, while "" stays empty.
	/// </summary>
	public TitleDBRow(string __ID, string __English, string __Japanese, string __German, string __Spanish, string __Chinese, string __Italian, string __French, string __Korean, string __Portuguese, string __Russian, string __Manglish)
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
        // Returned unchanged when index is outside 0–10, so this[11] yields an empty string
        // instead of an exception.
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
        // Only exact, case-sensitive language names match; anything else, such as "english",
        // leaves this empty string as the result.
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
		// Concatenates "{Language : value} " for all eleven columns in column order, ending with a
		// trailing space.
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
}
