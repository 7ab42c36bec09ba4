/*
 * Holds one row of localized text from a loot table, with one trimmed string for each language
 * column. The constructor takes an ID first but stores only the eleven language columns. The
 * columns can be read by 0-based position (English is 0, Manglish is 10) or by column name. Both
 * lookups return an empty string for a key they don't know. Length and the integer indexer let a
 * caller holding only the IGoogle2uRow interface loop over every column from 0 to Length - 1.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

/// Loot Database
namespace Google2u
{
    /// Class for Loot Row
    [System.Serializable]
    public class LootDBRow : IGoogle2uRow
    {
        /// Constructs a new instance
        public LootDBRow (
            string __ID,
            string __English,
            string __Japanese,
            string __German,
            string __Spanish,
            string __Chinese,
            string __Italian,
            string __French,
            string __Korean,
            string __Portuguese,
            string __Russian,
            string __Manglish)
        {
            // Each column is trimmed of leading and trailing whitespace when the row is built. A
            // null argument throws here, because Trim is called on it. __ID is not kept, so the
            // row cannot report its own key.
            this._English = __English.Trim();
            this._Japanese = __Japanese.Trim();
            this._German = __German.Trim();
            this._Spanish = __Spanish.Trim();
            this._Chinese = __Chinese.Trim();
            this._Italian = __Italian.Trim();
            this._French = __French.Trim();
            this._Korean = __Korean.Trim();
            this._Portuguese = __Portuguese.Trim();
            this._Russian = __Russian.Trim();
            this._Manglish = __Manglish.Trim();
        }

        // Data members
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

        /// Returns the number of data members
        public int Length
        {
            // This value must equal the number of fields and the highest index in
            // GetStringDataByIndex plus one (10 + 1 = 11). Adding a language means changing all
            // three together.
            get { return 11; }
        }

        /// Supports indexing using [int]
        public string this[int i]
        {
            // Delegates to GetStringDataByIndex, so row[0] gives the English text and an
            // out-of-range index gives an empty string instead of throwing.
            get { return this.GetStringDataByIndex(i); }
        }

        /// Returns the value as a string of the specified column index
        /// NOTE: This is 0-based index (skipping the ID column whose value as index 0)
        public string GetStringDataByIndex(int index)
        {
            // This default is what comes back for any index outside 0..10, such as -1 or 11.
            string value = string.Empty;
            switch(index)
            {
                // Positions are one lower than in the sheet because the ID column is not stored,
                // so index 0 is English, not ID.
                case 0:
                    value = this._English.ToString();
                    break;
                case 1:
                    value = this._Japanese.ToString();
                    break;
                case 2:
                    value = this._German.ToString();
                    break;
                case 3:
                    value = this._Spanish.ToString();
                    break;
                case 4:
                    value = this._Chinese.ToString();
                    break;
                case 5:
                    value = this._Italian.ToString();
                    break;
                case 6:
                    value = this._French.ToString();
                    break;
                case 7:
                    value = this._Korean.ToString();
                    break;
                case 8:
                    value = this._Portuguese.ToString();
                    break;
                case 9:
                    value = this._Russian.ToString();
                    break;
                // This is the last valid index, matching Length, which reports 11 columns.
                case 10:
                    value = this._Manglish.ToString();
                    break;
            }
            return value;
        }
        
        /// Returns the value as a string of the specified column name
        public string GetStringData(string colID)
        {
            // String cases match exactly, including case. So "english", "ID" or a null colID
            // matches nothing, and the empty string set here is returned.
            string value = string.Empty;
            switch(colID)
            {
                case "English":
                    value = this._English.ToString();
                    break;
                case "Japanese":
                    value = this._Japanese.ToString();
                    break;
                case "German":
                    value = this._German.ToString();
                    break;
                case "Spanish":
                    value = this._Spanish.ToString();
                    break;
                case "Chinese":
                    value = this._Chinese.ToString();
                    break;
                case "Italian":
                    value = this._Italian.ToString();
                    break;
                case "French":
                    value = this._French.ToString();
                    break;
                case "Korean":
                    value = this._Korean.ToString();
                    break;
                case "Portuguese":
                    value = this._Portuguese.ToString();
                    break;
                case "Russian":
                    value = this._Russian.ToString();
                    break;
                case "Manglish":
                    value = this._Manglish.ToString();
                    break;
            }
            return value;
        }

        public override string ToString()
        {
            // Builds "{English : text} {Japanese : text} ..." for all eleven columns in field
            // order, including empty ones, and each entry ends with a space.
            return "" + "{" + "English" + " : " + this._English.ToString() + "} "+ "{" + "Japanese" + " : " + this._Japanese.ToString() + "} "+ "{" + "German" + " : " + this._German.ToString() + "} "+ "{" + "Spanish" + " : " + this._Spanish.ToString() + "} "+ "{" + "Chinese" + " : " + this._Chinese.ToString() + "} "+ "{" + "Italian" + " : " + this._Italian.ToString() + "} "+ "{" + "French" + " : " + this._French.ToString() + "} "+ "{" + "Korean" + " : " + this._Korean.ToString() + "} "+ "{" + "Portuguese" + " : " + this._Portuguese.ToString() + "} "+ "{" + "Russian" + " : " + this._Russian.ToString() + "} "+ "{" + "Manglish" + " : " + this._Manglish.ToString() + "} ";
        }

    }
}
