using System;
using System.Collections.Generic;
using UnityEngine;

namespace Google2u
{
[Serializable]
public class MissionDBRow : IGoogle2uRow
{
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


	public MissionDBRow(string __ID,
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

	public int Length {
		get {
			return 11;
		}
	}

	public String this[int i] {
		get {
			return GetStringDataByIndex(i);
		}
	}

	public String GetStringDataByIndex(int index)
	{
		string ret = string.Empty;

			switch(index)
			{
				case 0:
					ret = _English.ToString();
					break;
				case 1:
					ret = _Japanese.ToString();
					break;
				case 2:
					ret = _German.ToString();
					break;
				case 3:
					ret = _Spanish.ToString();
					break;
				case 4:
					ret = _Chinese.ToString();
					break;
				case 5:
					ret = _Italian.ToString();
					break;
				case 6:
					ret = _French.ToString();
					break;
				case 7:
					ret = _Korean.ToString();
					break;
				case 8:
					ret = _Portuguese.ToString();
					break;
				case 9:
					ret = _Russian.ToString();
					break;
				case 10:
					ret = _Manglish.ToString();
					break;

			}
		return ret;
	}
	
	public String GetStringData(string colID)
	{
		string ret = string.Empty;
			switch(colID)
			{
			case "English":
				ret = _English.ToString();
				break;
			case "Japanese":
				ret = _Japanese.ToString();
				break;
			case "German":
				ret = _German.ToString();
				break;
			case "Spanish":
				ret = _Spanish.ToString();
				break;
			case "Chinese":
				ret = _Chinese.ToString();
				break;
			case "Italian":
				ret = _Italian.ToString();
				break;
			case "French":
				ret = _French.ToString();
				break;
			case "Korean":
				ret = _Korean.ToString();
				break;
			case "Portuguese":
				ret = _Portuguese.ToString();
				break;
			case "Russian":
				ret = _Russian.ToString();
				break;
			case "Manglish":
				ret = _Manglish.ToString();
				break;

			}
		return ret;
	}
	public override string ToString()
	{
		return string.Empty
			+ "{English : " + _English.ToString() + "} "
			+ "{Japanese : " + _Japanese.ToString() + "} "
			+ "{German : " + _German.ToString() + "} "
			+ "{Spanish : " + _Spanish.ToString() + "} "
			+ "{Chinese : " + _Chinese.ToString() + "} "
			+ "{Italian : " + _Italian.ToString() + "} "
			+ "{French : " + _French.ToString() + "} "
			+ "{Korean : " + _Korean.ToString() + "} "
			+ "{Portuguese : " + _Portuguese.ToString() + "} "
			+ "{Russian : " + _Russian.ToString() + "} "
			+ "{Manglish : " + _Manglish.ToString() + "} "

			;
	}
}

/// <summary>
/// Gets the MissionDB Google Doc.
/// Automatically generated, do not edit.
/// </summary>
public sealed class MissionDB : IGoogle2uDB
{
	/// <summary>
	/// All of the rowNames used as keys
	/// </summary>
	public String[] rowNames = {				
		"StarTrack",
		"MadMaximus",
		"ANewRope",
		"MetalGiant",
		"PacificGrim",
		"Preydator",
		"StarshipPoopers",
		"ReturnOfThePuff",
		"BackToThePast",
		"Matrices",
		"Metropolice",
		"PlanetOfTheRobots",
		"Termination",
		"MajorityReport",
		"TheThang",
		"IndependenceWeek",
		"TheSixthElement",
		"SwordWalker",
		"PlanetTrip",
		"TheDayThePuffStoodStill",
		"AnAbyss",
		"PitchBlack",
		"FireFlies",
		"PuffInTheShell",
		"Avatar",
		"WarOfTheUrrls",
		"Akira",
		"District8",
		"TotalRecall",
		"TheyLive",
		"CloseEncounters",
		"GalaxyQuest",
		"ExtraTerrestrial",
		"Aliens",
		"Flash",
		"RaidOnEndoor",

	};
		
	private class NestedMissionDB
	{
		static NestedMissionDB(){}
		internal static readonly MissionDB instance = new MissionDB();
	}
		
	public static MissionDB Instance
	{
		get
		{
			return NestedMissionDB.instance;
		}
	}
	public List<MissionDBRow> Rows = new List<MissionDBRow>();
		
	MissionDB()
	{
			
Rows.Add(new MissionDBRow("StarTrack", "Star Track", "スタートラック", "", "", "星际搜寻", "Star Track", "Star Traque", "스타트랙", "", "Звездная муть", "Operasi Balik Kampung" ) );
Rows.Add(new MissionDBRow("MadMaximus", "Mad Maximus", "マッド・マキシマム", "", "", "护送燃料", "Mad Maximus", "Mad Maximus", "매드맥시머스", "", "Безумный Максимус", "Operasi Kangkung" ) );
Rows.Add(new MissionDBRow("ANewRope", "A New Rope", "新しいロープ", "", "", "守护飞船", "A New Rope", "La Guerre des ficelles", "새로운 밧줄", "", "Новая одежда", "Operasi Pasar Pagi" ) );
Rows.Add(new MissionDBRow("MetalGiant", "Metal Giant", "メタルの巨人", "", "", "秩序之战", "Metal Giant", "Le Géant de métal", "금속거인", "", "Металлический гигант", "Operasi Pasar Malam" ) );
Rows.Add(new MissionDBRow("PacificGrim", "Pacific Grim", "パシフィックグリム", "", "", "末日终结者", "Pacific Grim", "Pacific Rime", "퍼시픽 그림", "", "Тихоокеанский манеж", "Operasi Trafik Jam" ) );
Rows.Add(new MissionDBRow("Preydator", "Preydator", "プレイデーター", "", "", "铁血战士", "Preydator", "Proiedator", "포식자", "", "Добыча", "Operasi Mamak Protokol" ) );
Rows.Add(new MissionDBRow("StarshipPoopers", "Starship Poopers", "スターシッププーパーズ", "", "", "清扫战舰", "Starship Poopers", "Starship waters", "스타십 푸퍼스", "", "Звездный понос", "Operasi Keretapi" ) );
Rows.Add(new MissionDBRow("ReturnOfThePuff", "Return of the Puff", "パフの帰還", "", "", "激战泡泡之王", "Return of the Puff", "Le Retour du Poum", "퍼프의 귀환", "", "Возвращение пшика", "Operasi Cari Parking" ) );
Rows.Add(new MissionDBRow("BackToThePast", "Back To The Past", "過去に戻る", "", "", "过去之战", "Back To The Past", "Retour vers le passé", "백 투더 패스트", "", "Назад в прошлое", "Operasi Connect Free Wifi" ) );
Rows.Add(new MissionDBRow("Matrices", "Matrices", "Matrices", "", "", "黑科技帝国", "Matrices", "Matrices", "매트리스", "", "Матричка", "Operasi Yumcha" ) );
Rows.Add(new MissionDBRow("Metropolice", "Metropolice", "Metropolice", "", "", "星际特警", "Metropolice", "Metropolice", "메트로폴리스", "", "Метрополь", "Operasi Beratur" ) );
Rows.Add(new MissionDBRow("PlanetOfTheRobots", "Planet of the Robots", "ロボットの惑星", "", "", "机甲崛起", "Planet of the Robots", "La Planète des robots", "로봇행성", "", "Планета роботов", "Operasi Double Park" ) );
Rows.Add(new MissionDBRow("Termination", "Termination", "Termination", "", "", "终结者", "Termination", "Termination", "처단", "", "Терминация", "Operasi Musang King" ) );
Rows.Add(new MissionDBRow("MajorityReport", "Majority Report", "マジョリティレポート", "", "", "诡异的报告", "Majority Report", "Majority Report", "메이저리티 리포트", "", "Отчет о меньшинстве", "Operasi Kuih-Muih" ) );
Rows.Add(new MissionDBRow("TheThang", "The Thang", "遊星からの物体Y", "", "", "天空之间", "The Thang", "Le Machin", "그것", "", "Что-то", "Operasi Kurang Ais" ) );
Rows.Add(new MissionDBRow("IndependenceWeek", "Independence Week", "独立の週", "", "", "独立周", "Independence Week", "Independence Week", "인디펜던스 위크", "", "Неделя независимости", "Operasi Petrol Hike" ) );
Rows.Add(new MissionDBRow("TheSixthElement", "The Sixth Element", "第六のエレメント", "", "", "第六元素", "The Sixth Element", "Le Sixième élément", "제6원소", "", "Шестой элемент", "Operasi Batu Seremban" ) );
Rows.Add(new MissionDBRow("SwordWalker", "Sword Walker", "スウォードウォーカー", "", "", "剑客", "Sword Walker", "Bled runner", "소드워커", "", "Бегущий по мечу", "Operasi Ang Pao" ) );
Rows.Add(new MissionDBRow("PlanetTrip", "2020: Planet Trip", "2020：惑星の旅", "", "", "2020：行星之旅", "2020: Planet Trip", "2020 : la virée de l'espace", "2020: 플래닛 트립", "", "2020: Планетная Одиссея", "Operasi Jerebu" ) );
Rows.Add(new MissionDBRow("TheDayThePuffStoodStill", "The Day the Puffs Stood Still", "パフが静止する日", "", "", "泡泡停转之日", "The Day the Puffs Stood Still", "Le jour où le Poum s'arrêta", "퍼프가 멈추는날", "", "День, когда пшики остановились", "Operasi Tambah Pedas" ) );
Rows.Add(new MissionDBRow("AnAbyss", "", "", "", "", "深渊来临", "", "", "", "", "", "" ) );
Rows.Add(new MissionDBRow("PitchBlack", "", "", "", "", "极黑时代", "", "", "", "", "", "" ) );
Rows.Add(new MissionDBRow("FireFlies", "", "", "", "", "萤火虫之光", "", "", "", "", "", "" ) );
Rows.Add(new MissionDBRow("PuffInTheShell", "", "", "", "", "泡泡群", "", "", "", "", "", "" ) );
Rows.Add(new MissionDBRow("Avatar", "", "", "", "", "正义化身", "", "", "", "", "", "" ) );
Rows.Add(new MissionDBRow("WarOfTheUrrls", "", "", "", "", "乌尔之战", "", "", "", "", "", "" ) );
Rows.Add(new MissionDBRow("Akira", "", "", "", "", "阿基拉", "", "", "", "", "", "" ) );
Rows.Add(new MissionDBRow("District8", "", "", "", "", "第八区", "", "", "", "", "", "" ) );
Rows.Add(new MissionDBRow("TotalRecall", "", "", "", "", "总召回", "", "", "", "", "", "" ) );
Rows.Add(new MissionDBRow("TheyLive", "", "", "", "", "他们活着", "", "", "", "", "", "" ) );
Rows.Add(new MissionDBRow("CloseEncounters", "", "", "", "", "亲密接触", "", "", "", "", "", "" ) );
Rows.Add(new MissionDBRow("GalaxyQuest", "", "", "", "", "星际探索", "", "", "", "", "", "" ) );
Rows.Add(new MissionDBRow("ExtraTerrestrial", "", "", "", "", "系外之物", "", "", "", "", "", "" ) );
Rows.Add(new MissionDBRow("Aliens", "", "", "", "", "外星人", "", "", "", "", "", "" ) );
Rows.Add(new MissionDBRow("Flash", "", "", "", "", "闪光", "", "", "", "", "", "" ) );
Rows.Add(new MissionDBRow("RaidOnEndoor", "", "", "", "", "突袭", "", "", "", "", "", "" ) );

	}
		
	public IGoogle2uRow GetGenRow(String in_RowString)
	{
		IGoogle2uRow ret = null;
		try
		{
			ret = (Rows[ (int)(Enum.Parse(typeof( rowIds ), in_RowString))] );
		}
		catch(ArgumentException)
		{
			Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
		}
		return ret;
	}
		
	public IGoogle2uRow GetGenRow(rowIds in_RowID)
	{
		IGoogle2uRow ret = null;
		try
		{
			ret = (Rows[ (int)(in_RowID) ] );
		}
		catch(KeyNotFoundException e)
		{
			Debug.LogError(in_RowID + " not found: " + e.Message);
		}
		return ret;
	}
		
	public MissionDBRow GetRow(rowIds in_RowID)
	{
		MissionDBRow ret = null;
		try
		{
			ret = (Rows[ (int)(in_RowID) ] );
		}
		catch(KeyNotFoundException e)
		{
			Debug.LogError(in_RowID + " not found: " + e.Message);
		}
		return ret;
	}
		
	public MissionDBRow GetRow(String in_RowString)
	{
		MissionDBRow ret = null;
		try
		{
			ret = (Rows[ (int)(Enum.Parse(typeof( rowIds ), in_RowString))] );
		}
		catch(ArgumentException)
		{
			Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
		}
		return ret;
	}
		
	/// <summary>
	/// The enum containing all of the rowIds.
	/// Used as keys for this table and also for indexed references into other tables.
	/// Example usage: Global.instance.TableManager.getTable&lt;TableType&gt;().Rows.[(int)TableType.rowIds.MyKey].foo;
	/// OR: Global.instance.TableManager.getTable&lt;TableType&gt;().GetRow(TableType.rowIds.MyKey).foo;
	/// </summary>
	public enum rowIds
	{
		StarTrack,
		MadMaximus,
		ANewRope,
		MetalGiant,
		PacificGrim,
		Preydator,
		StarshipPoopers,
		ReturnOfThePuff,
		BackToThePast,
		Matrices,
		Metropolice,
		PlanetOfTheRobots,
		Termination,
		MajorityReport,
		TheThang,
		IndependenceWeek,
		TheSixthElement,
		SwordWalker,
		PlanetTrip,
		TheDayThePuffStoodStill,
		AnAbyss,
		PitchBlack,
		FireFlies,
		PuffInTheShell,
		Avatar,
		WarOfTheUrrls,
		Akira,
		District8,
		TotalRecall,
		TheyLive,
		CloseEncounters,
		GalaxyQuest,
		ExtraTerrestrial,
		Aliens,
		Flash,
		RaidOnEndoor,

	}
}
}
