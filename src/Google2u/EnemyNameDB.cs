using System.Collections.Generic;
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

/// EnemyName Database
namespace Google2u
{
    /// Class for EnemyName Row
    [System.Serializable]
    public class EnemyNameDBRow : IGoogle2uRow
    {
        /// Constructs a new instance
        public EnemyNameDBRow (
            string __ID,
            string __English,
            string __Japanese,
            string __German,
            string __Spanish,
            string __Chinese,
            string __Italian,
            string __French,
            string __Korean,
            string __Portuguese)
        {
            this._English = __English.Trim();
            this._Japanese = __Japanese.Trim();
            this._German = __German.Trim();
            this._Spanish = __Spanish.Trim();
            this._Chinese = __Chinese.Trim();
            this._Italian = __Italian.Trim();
            this._French = __French.Trim();
            this._Korean = __Korean.Trim();
            this._Portuguese = __Portuguese.Trim();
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

        /// Returns the number of data members
        public int Length
        {
            get { return 9; }
        }

        /// Supports indexing using [int]
        public string this[int i]
        {
            get { return this.GetStringDataByIndex(i); }
        }

        /// Returns the value as a string of the specified column index
        /// NOTE: This is 0-based index (skipping the ID column whose value as index 0)
        public string GetStringDataByIndex(int index)
        {
            string value = string.Empty;
            switch(index)
            {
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
            }
            return value;
        }
        
        /// Returns the value as a string of the specified column name
        public string GetStringData(string colID)
        {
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
            }
            return value;
        }

        public override string ToString()
        {
            return "" + "{" + "English" + " : " + this._English.ToString() + "} "+ "{" + "Japanese" + " : " + this._Japanese.ToString() + "} "+ "{" + "German" + " : " + this._German.ToString() + "} "+ "{" + "Spanish" + " : " + this._Spanish.ToString() + "} "+ "{" + "Chinese" + " : " + this._Chinese.ToString() + "} "+ "{" + "Italian" + " : " + this._Italian.ToString() + "} "+ "{" + "French" + " : " + this._French.ToString() + "} "+ "{" + "Korean" + " : " + this._Korean.ToString() + "} "+ "{" + "Portuguese" + " : " + this._Portuguese.ToString() + "} ";
        }

    }

    /// Generated database of all EnemyName Rows
    public sealed class EnemyNameDB: IGoogle2uDB
    {
        /// Singleton instance of EnemyNameDB
        public static EnemyNameDB Instance
        {
            get { return NestedEnemyNameDB.instance; }
        }

        public string[] rowNames = 
        {
            "Null",
            "Shotty",
            "Thumper",
            "FlyingSpaghettiMonster",
        };

        // Add rowIDs values here to form the key to the Rows list
        // Example: key = Rows[(int)rowIds.SampleString];
        public enum rowIds
        {
            Null,
            Shotty,
            Thumper,
            FlyingSpaghettiMonster
        }

        public List<EnemyNameDBRow> Rows = new List<EnemyNameDBRow>();

    private EnemyNameDB()
    {
        // Populating the information of the Rows here
        Rows.Add(new EnemyNameDBRow(
                "Null", // ID
                "Null", // English
                "", // Japanese
                "", // German
                "", // Spanish
                "", // Chinese
                "", // Italian
                "", // French
                "", // Korean
                ""));
        Rows.Add(new EnemyNameDBRow(
                "Shotty", // ID
                "SHOTTY", // English
                "", // Japanese
                "", // German
                "", // Spanish
                "", // Chinese
                "", // Italian
                "", // French
                "", // Korean
                ""));
        Rows.Add(new EnemyNameDBRow(
                "Thumper", // ID
                "THUMPER", // English
                "", // Japanese
                "", // German
                "", // Spanish
                "", // Chinese
                "", // Italian
                "", // French
                "", // Korean
                ""));
        Rows.Add(new EnemyNameDBRow(
                "FlyingSpaghettiMonster", // ID
                "FLYING SPAGHETTI MONSTER", // English
                "", // Japanese
                "", // German
                "", // Spanish
                "", // Chinese
                "", // Italian
                "", // French
                "", // Korean
                ""));
    }

    /// Binds an enum value to a row string and returns a reference to the generic IGoogle2uRow interface
    public IGoogle2uRow GetGenRow (string in_RowString)
    {
        IGoogle2uRow row = null;
        try
        {
            row = this.Rows[(int)(rowIds)Enum.Parse(typeof(rowIds),in_RowString)];
        }
        catch (ArgumentException)
        {
            UnityEngine.Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
        }
        return row;
    }

    /// Binds an enum value to an IGoogle2uRow interface and returns a reference to the generic IGoogle2uRow interface
    public IGoogle2uRow GetGenRow (rowIds in_RowID)
    {
        IGoogle2uRow row = null;
        try
        {
            row = this.Rows[(int)in_RowID];
        }
        catch (KeyNotFoundException e)
        {
            UnityEngine.Debug.LogError(in_RowID + " not found: " + e.Message);
        }
        return row;
    }

    /// Binds an enum value to a EnemyNameDBRow and returns a strictly typed reference to the EnemyNameDBRow
    public EnemyNameDBRow GetRow (rowIds in_RowID)
    {
        EnemyNameDBRow row = null;
        try
        {
            row = this.Rows[(int)in_RowID];
        }
        catch (KeyNotFoundException e)
        {
            UnityEngine.Debug.LogError(in_RowID + " not found: " + e.Message);
        }
        return row;
    }

    /// Binds a string value to a EnemyNameDBRow and returns a strictly typed reference to the EnemyNameDBRow
    public EnemyNameDBRow GetRow (string in_RowString)
    {
        EnemyNameDBRow row = null;
        try
        {
            row = this.Rows[(int)(rowIds)Enum.Parse(typeof(rowIds),in_RowString)];
        }
        catch (ArgumentException)
        {
            UnityEngine.Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
        }
        return row;
    }

    /// Nested EnemyNameDB that is instantiated on demand
    private class NestedEnemyNameDB
    {
        static NestedEnemyNameDB () {}

        internal static readonly EnemyNameDB instance = new EnemyNameDB();
    }

    }
}
