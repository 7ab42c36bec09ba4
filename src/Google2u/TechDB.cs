/*
 * Holds a fixed, in-memory table of forty tech rows and hands them out by row name or by enum
 * value. The private constructor fills Rows once, through a lazily created singleton, in exactly
 * the order of rowNames and rowIds, so an enum value's integer is also the row's list index. The
 * string lookups parse the name to rowIds, cast it to int and index Rows. A name that cannot be
 * resolved is logged through Unity's Debug.LogError and yields null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Google2u;

namespace Google2u
{
public sealed class TechDB : IGoogle2uDB
{
    /// <summary>
    /// Parallel to rowIds and to the order of Rows: entry i names the row at Rows[i]. For example,
    /// rowNames[5] is "T2Boom", rowIds.T2Boom is 5, and Rows[5] is built with "T2Boom". Adding,
    /// removing or reordering a row means changing all three together, and the declared size 40
    /// must match the item count.
    /// </summary>
    public string[] rowNames = new string[40] {"T1Life","T1Boom","T1Plasma","T1Shield","T2Life","T2Boom","T2Plasma","T2Shield","T3Life","T3Boom","T3Plasma","T3Shield","T4Life","T4Boom","T4Plasma","T4Shield","T5Life","T5Boom","T5Plasma","T5Shield","T6Life","T6Boom","T6Plasma","T6Shield","T7Life","T7Boom","T7Plasma","T7Shield","T8Life","T8Boom","T8Plasma","T8Shield","T9Life","T9Boom","T9Plasma","T9Shield","T10Life","T10Boom","T10Plasma","T10Shield"};
    /// <summary>
    /// Values run from 0 to 39 without gaps. The lookups cast them straight to a list index, so
    /// each value must stay equal to its row's position in the constructor.
    /// </summary>
    public enum rowIds { T1Life = 0, T1Boom = 1, T1Plasma = 2, T1Shield = 3, T2Life = 4, T2Boom = 5, T2Plasma = 6, T2Shield = 7, T3Life = 8, T3Boom = 9, T3Plasma = 10, T3Shield = 11, T4Life = 12, T4Boom = 13, T4Plasma = 14, T4Shield = 15, T5Life = 16, T5Boom = 17, T5Plasma = 18, T5Shield = 19, T6Life = 20, T6Boom = 21, T6Plasma = 22, T6Shield = 23, T7Life = 24, T7Boom = 25, T7Plasma = 26, T7Shield = 27, T8Life = 28, T8Boom = 29, T8Plasma = 30, T8Shield = 31, T9Life = 32, T9Boom = 33, T9Plasma = 34, T9Shield = 35, T10Life = 36, T10Boom = 37, T10Plasma = 38, T10Shield = 39 };
    /// <summary>
    /// Public and mutable, so any insert or removal outside the constructor shifts the positions
    /// the enum values point to.
    /// </summary>
    public List<TechDBRow> Rows = new List<TechDBRow>();
    #region Singleton Property

    /// <summary>
    /// The only access point to the table; the first read triggers construction of all forty rows.
    /// </summary>
    public static TechDB Instance { 
        get { return NestedTechDB.instance; } 
    } 
    
    /// <summary>
    /// Keeping the instance in a nested class with an explicit static constructor defers building
    /// the table until Instance is first read. The runtime's type initialisation then runs that
    /// creation once, even with concurrent callers.
    /// </summary>
    class NestedTechDB { 
        //necessary for instantiation of singleton 
        static NestedTechDB()
        {
        } 
        internal static readonly TechDB instance = new TechDB();
    } 

    #endregion

    #region Constructor
    /// <summary>
    /// Private so the singleton is the only instance. Each Add appends in rowIds order, so the
    /// first argument of every row matches rowNames at the same index.
    /// </summary>
    private TechDB()
    {
        Rows.Add(new TechDBRow("T1Life","Basic Life","ベーシックライフ","","","基础生命","Vita di base","Vie de base","기본생명","","Базовая жизнь","OK Life"));
        Rows.Add(new TechDBRow("T1Boom","Basic Boom","ベーシックボム","","","基础爆炸","Boom di base","Boum de base","기본붐","","Базовый бум","OK Boom"));
        Rows.Add(new TechDBRow("T1Plasma","Basic Plasma","ベーシックプラズマ","","","基础等离子","Plasma di base","Plasma de base","기본플라스마","","Базовая плазма","OK Plasma"));
        Rows.Add(new TechDBRow("T1Shield","Basic Shield","","","","基础防御","","","","","","Basic Shield"));
        Rows.Add(new TechDBRow("T2Life","Better Life","ベターライフ","","","优质生命","Vita migliore","Vie améliorée","기본생명","","Улучшенная жизнь","Gud Life"));
        Rows.Add(new TechDBRow("T2Boom","Better Boom","ベターボム","","","优质爆炸","Boom migliore","Boum amélioré","기본붐","","Улучшенный бум","Gud Boom"));
        Rows.Add(new TechDBRow("T2Plasma","Better Plasma","ベタープラズマ","","","优质等离子","Plasma migliore","Plasma amélioré","기본플라스마","","Улучшенная плазма","Gud Plasma"));
        Rows.Add(new TechDBRow("T2Shield","Better Shield","","","","优质防御","","","","","","Better Shield"));
        Rows.Add(new TechDBRow("T3Life","Spiky Life","スパイキーライフ","","","超强生命","Vita acuminata","Vie à pointes","스파이키생명","","Шипастая жизнь","Durian Life"));
        Rows.Add(new TechDBRow("T3Boom","Spiky Boom","スパイキーボム","","","超强爆炸","Boom acuminata","Boum à pointes","스파이키붐","","Шипастый бум","Durian Boom"));
        Rows.Add(new TechDBRow("T3Plasma","Spiky Plasma","スパイキープラズマ","","","超强等离子","Plasma acuminato","Plasma à pointes","스파이키플라스마","","Шипастая пазма","Durian Plasma"));
        Rows.Add(new TechDBRow("T3Shield","Spiky Shield","","","","强力防御","","","","","","Spiky Shield"));
        Rows.Add(new TechDBRow("T4Life","Crystal Life","クリスタルライフ","","","水晶生命","Vita di cristallo","Vie cristalline","크리스탈생명","","Кристаллическая жизнь","Kristal Life"));
        Rows.Add(new TechDBRow("T4Boom","Crystal Boom","クリスタルボム","","","水晶爆炸","Boom di cristallo","Boum cristallin","크리스탈붐","","Кристаллический бум","Kristal Boom"));
        Rows.Add(new TechDBRow("T4Plasma","Crystal Plasma","クリスタルプラズマ","","","水晶等离子","Plasma di cristallo","Plasma cristallin","크리스탈플라스마","","Кристаллическая плазма","Kristal Plasma"));
        Rows.Add(new TechDBRow("T4Shield","Crystal Shield","","","","水晶防御","","","","","","Crystal Shield"));
        Rows.Add(new TechDBRow("T5Life","Cyboid Life","サイボイドライフ","","","黄金生命","Vita di Cyboid","Vie cyboid","사이보이드라이프","","Кибоидная жизнь","Robot Life"));
        Rows.Add(new TechDBRow("T5Boom","Cyboid Boom","サイボイドボム","","","半机械爆炸","Boom di Cyboid","Boum cyboid","사이보이드붐","","Кибоидный бум","Robot Boom"));
        Rows.Add(new TechDBRow("T5Plasma","Cyboid Plasma","サイボイドプラズマ","","","半机械等离子","Plasma di Cyboid","Plasma cyboid","사이보이드플라스마","","Кибоидная плазма","Robot Plasma"));
        Rows.Add(new TechDBRow("T5Shield","Cyboid Shield","","","","生命防御","","","","","","Robot Shield"));
        Rows.Add(new TechDBRow("T6Life","Natural Life","ナチュラルライフ","","","半机械生命","Vita naturale","Vie naturelle","자연의삶","","Природная жизнь","Organic Life"));
        Rows.Add(new TechDBRow("T6Boom","Fiery Boom","ファイアーボム","","","烈焰爆炸","Boom ardente","Boum ardent","화염폭발","","Огненный бум","Boom Api"));
        Rows.Add(new TechDBRow("T6Plasma","Icey Plasma","アイシープラズマ","","","寒冰等离子","Plasma glaciale","Plasma glacial","얼음플라스마","","Ледяная плазма","Plasma Ais"));
        Rows.Add(new TechDBRow("T6Shield","Earthy Shield","UT T6Shield","","","土之防御","","","","","","Earthy Shield"));
        Rows.Add(new TechDBRow("T7Life","Pixel Life","UT T7Life","","","像素生命","","","","","","Pixel Life"));
        Rows.Add(new TechDBRow("T7Boom","Pixel Boom","UT T7Boom","","","像素爆炸","","","","","","Pixel Boom"));
        Rows.Add(new TechDBRow("T7Plasma","Pixel Plasma","UT T7Plasma","","","像素等离子","","","","","","Pixel Plasma"));
        Rows.Add(new TechDBRow("T7Shield","Pixel Shield","UT T7Shield","","","像素防御","","","","","","Pixel Shield"));
        Rows.Add(new TechDBRow("T8Life","Doomsday Life","UT T8Life","","","生命防御","","","","","","Doomsday Life"));
        Rows.Add(new TechDBRow("T8Boom","Doomsday Boom","UT T8Boom","","","末日爆炸","","","","","","Doomsday Boom"));
        Rows.Add(new TechDBRow("T8Plasma","Doomsday Plasma","UT T8Plasma","","","末日等离子","","","","","","Doomsday Plasma"));
        Rows.Add(new TechDBRow("T8Shield","Doomsday Shield","UT T8Shield","","","末日防御","","","","","","Doomsday Shield"));
        Rows.Add(new TechDBRow("T9Life","Golden Life","ゴールドライフ","","","自然生命","Vita dorata","Vie en or","골든라이프","","Золотая жизнь","Pokong Life"));
        Rows.Add(new TechDBRow("T9Boom","Golden Boom","ゴールドボム","","","烈焰炸弹","Boom dorato","Boum en or","골든붐","","Золотой бум","Pokong Boom"));
        Rows.Add(new TechDBRow("T9Plasma","Golden Plasma","ゴールドプラズマ","","","寒冰离子","Plasma dorato","Plasma en or","골든플라스마","","Золотая плазма","Pokong Plasma"));
        Rows.Add(new TechDBRow("T9Shield","Golden Shield","UT T9Shield","","","黄金防御","","","","","","Pokong Shield"));
        Rows.Add(new TechDBRow("T10Life","Potion Life","UT T10Life","","","药剂生命","","","","","","Cola Life"));
        Rows.Add(new TechDBRow("T10Boom","Potion Boom","UT T10Boom","","","药剂爆炸","","","","","","Cola Boom"));
        Rows.Add(new TechDBRow("T10Plasma","Potion Plasma","UT T10Plasma","","","药剂等离子","","","","","","Cola Plasma"));
        Rows.Add(new TechDBRow("T10Shield","Potion Shield","UT T10Shield","","","药剂防御","","","","","","Cola Shield"));
    }
    #endregion

    /// <summary>
    /// Resolves a row name such as "T3Plasma" by parsing it to rowIds (10) and returning Rows[10]
    /// as the generic row interface. Parsing is case-sensitive, so "t3plasma" fails.
    /// </summary>
    public IGoogle2uRow GetGenRow(string in_RowString)
    {
        IGoogle2uRow p = null;

        // An unknown name makes Enum.Parse throw ArgumentException. A null name throws
        // ArgumentNullException. A numeric string outside 0–39, such as "99", parses but then
        // overruns Rows with ArgumentOutOfRangeException. Both of those derive from
        // ArgumentException, so they also land in this handler.
        try
        {
            p = TechDB.Instance.Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)];
        }
        catch (ArgumentException)
        {
            // Logs and falls through, so the caller gets null rather than an exception.
            Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
        }
        return p;
    }

    /// <summary>
    /// Skips parsing: the enum's integer value is used directly as the position in Rows.
    /// </summary>
    public IGoogle2uRow GetGenRow(rowIds in_RowID)
    {
        IGoogle2uRow p = null;

        try
        {
            // Reads through Instance rather than this; with the constructor private, both refer to
            // the same object.
            p= TechDB.Instance.Rows[(int)in_RowID];
        }
        catch (KeyNotFoundException e)
        {
            Debug.LogError(in_RowID+" not found: "+e.Message);
        }
        return p;
    }
    /// <summary>
    /// Same lookup as the enum GetGenRow overload, but typed as TechDBRow so callers reach row
    /// members without casting.
    /// </summary>
    public TechDBRow GetRow(rowIds in_RowID)
    {
        TechDBRow p = null;

        try
        {
            p= TechDB.Instance.Rows[(int)in_RowID];
        }
        catch (KeyNotFoundException e)
        {
            Debug.LogError(in_RowID+" not found: "+e.Message);
        }
        return p;
    }
    
    /// <summary>
    /// Typed counterpart of the string GetGenRow. The same parse rules and ArgumentException
    /// handling apply, and a failed name returns null.
    /// </summary>
    public TechDBRow GetRow(string in_RowString)
    {
        TechDBRow p = null;

        try
        {
            p = TechDB.Instance.Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)];
        }
        catch (ArgumentException)
        {
            Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
        }
        return p;
    }
}
}
