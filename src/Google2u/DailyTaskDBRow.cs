/*
 * Holds one row of text in eleven languages as public fields of a type marked Serializable, each
 * trimmed when the row is built. The indexer and GetStringDataByIndex read a column by position,
 * GetStringData reads it by language name, and ToString lists them all; both position and name
 * lookups return an empty string for a column they do not recognise.
 */
using UnityEngine;
using System.Collections.Generic;		// Needed for lists

namespace Google2u
{
	[System.Serializable]
	public class DailyTaskDBRow : IGoogle2uRow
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
		/// __ID is not kept; each remaining argument is trimmed, so a null one throws
		/// NullReferenceException before the row exists.
		/// </summary>
		public DailyTaskDBRow(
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
		/// Eleven, matching the fields and the switch cases 0 to 10 below.
		/// </summary>
		public int Length{
			get{ return 11; }
		}

		/// <summary>
		/// Delegates to GetStringDataByIndex, so row[0] is the _English value and row[-1] is empty.
		/// </summary>
		public string this[int i] {
			get {
				return GetStringDataByIndex(i);
			}
		}
		
		/// <summary>
		/// The switch maps each position to its field in declaration order; index 10 is _Manglish
		/// and anything outside 0 to 10 keeps the initial empty string.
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
		/// Matches column names exactly, case included, so "French" returns _French while "french"
		/// returns an empty string.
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
	/// Builds one line of "{Language : text} " pairs in field order, leaving a trailing space; it
	/// expects every field to still hold the non-null string the constructor gave it.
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
}
