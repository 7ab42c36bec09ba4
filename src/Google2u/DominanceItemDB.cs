using System.Collections.Generic;
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

/// DominanceItem Database
namespace Google2u
{
    /// Class for DominanceItem Row
    [System.Serializable]
    public class DominanceItemDBRow : IGoogle2uRow
    {
        /// Constructs a new instance
        public DominanceItemDBRow (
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
            get { return 11; }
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
                case 9:
                    value = this._Russian.ToString();
                    break;
                case 10:
                    value = this._Manglish.ToString();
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
            return "" + "{" + "English" + " : " + this._English.ToString() + "} "+ "{" + "Japanese" + " : " + this._Japanese.ToString() + "} "+ "{" + "German" + " : " + this._German.ToString() + "} "+ "{" + "Spanish" + " : " + this._Spanish.ToString() + "} "+ "{" + "Chinese" + " : " + this._Chinese.ToString() + "} "+ "{" + "Italian" + " : " + this._Italian.ToString() + "} "+ "{" + "French" + " : " + this._French.ToString() + "} "+ "{" + "Korean" + " : " + this._Korean.ToString() + "} "+ "{" + "Portuguese" + " : " + this._Portuguese.ToString() + "} "+ "{" + "Russian" + " : " + this._Russian.ToString() + "} "+ "{" + "Manglish" + " : " + this._Manglish.ToString() + "} ";
        }

    }

    /// Generated database of all DominanceItem Rows
    public sealed class DominanceItemDB: IGoogle2uDB
    {
        /// Singleton instance of DominanceItemDB
        public static DominanceItemDB Instance
        {
            get { return NestedDominanceItemDB.instance; }
        }

        public string[] rowNames = 
        {
            "FullHeal",
            "ExtraShot",
            "SuperTeam",
            "Shield",
            "GemCap",
            "ClearBlocks",
            "HackAll",
            "StunAll",
            "PanicAll",
            "DecayAll",
            "MaxHpUp",
            "Randomize",
        };

        // Add rowIDs values here to form the key to the Rows list
        // Example: key = Rows[(int)rowIds.SampleString];
        public enum rowIds
        {
            FullHeal,
            ExtraShot,
            SuperTeam,
            Shield,
            GemCap,
            ClearBlocks,
            HackAll,
            StunAll,
            PanicAll,
            DecayAll,
            MaxHpUp,
            Randomize
        }

        public List<DominanceItemDBRow> Rows = new List<DominanceItemDBRow>();

    private DominanceItemDB()
    {
        // Populating the information of the Rows here
        Rows.Add(new DominanceItemDBRow(
                "FullHeal", // ID
                "Instantly heals HP to full", // English
                "HPを即時に完全回復", // Japanese
                "", // German
                "", // Spanish
                "生命值立刻完全回复", // Chinese
                "Guarisce istantaneamente i PV al massimo", // Italian
                "Régénère instantanément les PV au max", // French
                "즉시HP를완전히 치유합니다.", // Korean
                "", // Portuguese
                "Мгновенно восстанавливает ОЖ до максимума", // Russian
                "Heal HP to full now"));
        Rows.Add(new DominanceItemDBRow(
                "ExtraShot", // ID
                "Gain an extra shot", // English
                "追加のスロットを獲得", // Japanese
                "", // German
                "", // Spanish
                "射击数+1", // Chinese
                "Ottieni un lancio extra", // Italian
                "Offre un tir supplémentaire", // French
                "추가공격을 얻습니다.", // Korean
                "", // Portuguese
                "Дает лишний выстрел", // Russian
                "Get extra shot"));
        Rows.Add(new DominanceItemDBRow(
                "SuperTeam", // ID
                "Instantly charge team SUPER", // English
                "チームスーパーを即時チャージ", // Japanese
                "", // German
                "", // Spanish
                "立刻使队伍进入超级状态", // Chinese
                "Carica istantaneamente la SUPER abilità della tua Squadra", // Italian
                "Charge le SUPER de l\'équipe instantanément", // French
                "팀 슈퍼를즉시충전합니다.", // Korean
                "", // Portuguese
                "Мгновенно заряжает суперспособности команды", // Russian
                "Instantly charge team SUPER"));
        Rows.Add(new DominanceItemDBRow(
                "Shield", // ID
                "Gain a small shield (Not stackable)", // English
                "小さなシールドを獲得（積み重ね不可能）", // Japanese
                "", // German
                "", // Spanish
                "获得一层小型护盾（不可叠加）", // Chinese
                "Ottieni uno scudo piccolo (non accatastabile)", // Italian
                "Offre un petit bouclier (non cumulable)", // French
                "작은실드를 얻습니다. (중첩불가)", // Korean
                "", // Portuguese
                "Ставит небольшой щит (не накапливается)", // Russian
                "Get small shield (Not stackable)"));
        Rows.Add(new DominanceItemDBRow(
                "GemCap", // ID
                "Carry more Shifty Coins", // English
                "シフティコインをもっと運ぶ", // Japanese
                "", // German
                "", // Spanish
                "携带更多西弗蒂币", // Chinese
                "Porta più monete Shifty", // Italian
                "Permet de détenir plus de pièces de Patte-pelu", // French
                "시프티 동전 보유량이 늘어납니다.", // Korean
                "", // Portuguese
                "Увеличивает максимум монет Проныры", // Russian
                "Can Carry more Shifty Coins"));
        Rows.Add(new DominanceItemDBRow(
                "ClearBlocks", // ID
                "Clear all blocks", // English
                "すべてのブロックをクリア", // Japanese
                "", // German
                "", // Spanish
                "清除所有方块", // Chinese
                "Elimina tutti i blocchi", // Italian
                "Élimine tous les blocs", // French
                "모든블록을 제거합니다.", // Korean
                "", // Portuguese
                "Взрывает все блоки", // Russian
                "Clear all blocks"));
        Rows.Add(new DominanceItemDBRow(
                "HackAll", // ID
                "Hack all enemies", // English
                "敵全員をハッキングする", // Japanese
                "", // German
                "", // Spanish
                "使所有敌人陷入沉默", // Chinese
                "Attacco Hackerato a tutti i nemici", // Italian
                "Pirate tous les ennemis", // French
                "모든적을해킹합니다.", // Korean
                "", // Portuguese
                "Взламывает всех противников", // Russian
                "Hack all enemies"));
        Rows.Add(new DominanceItemDBRow(
                "StunAll", // ID
                "Stun all enemies", // English
                "敵全員を気絶させる", // Japanese
                "", // German
                "", // Spanish
                "使所有敌人陷入晕眩", // Chinese
                "Stordisci tutti i nemici", // Italian
                "Étourdit tous les ennemis", // French
                "모든적을기절시킵니다.", // Korean
                "", // Portuguese
                "Оглушает всех противников", // Russian
                "Stun all enemies"));
        Rows.Add(new DominanceItemDBRow(
                "PanicAll", // ID
                "Cause all enemies to panic", // English
                "敵全員を混乱させる", // Japanese
                "", // German
                "", // Spanish
                "使所有敌人陷入混乱", // Chinese
                "Causa a tutti i nemici di farsi prendere dal panico", // Italian
                "Provoque la panique chez l\'ennemi", // French
                "모든적을혼란에 빠뜨립니다.", // Korean
                "", // Portuguese
                "Вызывает панику у всех противников", // Russian
                "All enemies Panic"));
        Rows.Add(new DominanceItemDBRow(
                "DecayAll", // ID
                "Decay all enemies", // English
                "敵全員に毒を盛る", // Japanese
                "", // German
                "", // Spanish
                "腐蚀所有敌人", // Chinese
                "Deperisci tutti i nemici", // Italian
                "Provoque la décomposition sur tous les ennemis", // French
                "모든적을부식시킵니다.", // Korean
                "", // Portuguese
                "Вызывает распад у всех противников", // Russian
                "All enemies Decay"));
        Rows.Add(new DominanceItemDBRow(
                "MaxHpUp", // ID
                "MAX HP +100", // English
                "MAX HP +100", // Japanese
                "", // German
                "", // Spanish
                "MAX HP +100", // Chinese
                "PV MAX +100", // Italian
                "MAX HP +100", // French
                "MAX HP +100", // Korean
                "", // Portuguese
                "MAX HP +100", // Russian
                "MAX HP +100"));
        Rows.Add(new DominanceItemDBRow(
                "Randomize", // ID
                "Randomize", // English
                "ランダム", // Japanese
                "", // German
                "", // Spanish
                "随机刷新", // Chinese
                "Rendi casuale", // Italian
                "Aléatoire", // French
                "무작위", // Korean
                "", // Portuguese
                "Случайным образом", // Russian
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

    /// Binds an enum value to a DominanceItemDBRow and returns a strictly typed reference to the DominanceItemDBRow
    public DominanceItemDBRow GetRow (rowIds in_RowID)
    {
        DominanceItemDBRow row = null;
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

    /// Binds a string value to a DominanceItemDBRow and returns a strictly typed reference to the DominanceItemDBRow
    public DominanceItemDBRow GetRow (string in_RowString)
    {
        DominanceItemDBRow row = null;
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

    /// Nested DominanceItemDB that is instantiated on demand
    private class NestedDominanceItemDB
    {
        static NestedDominanceItemDB () {}

        internal static readonly DominanceItemDB instance = new DominanceItemDB();
    }

    }
}
