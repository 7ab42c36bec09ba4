using System;
using System.Collections.Generic;
using UnityEngine;

namespace Google2u
{
	/// <summary>
	/// Gets the LootDB Google Doc.
	/// Automatically generated, do not edit.
	/// </summary>
	public sealed class LootDB : IGoogle2uDB
	{
		/// <summary>
		/// All of the rowNames used as keys
		/// </summary>
		public String[] rowNames = {				
		"Null",
		"StickyStuff",
		"SpikyStuff",
		"SpringyStuff",
		"MetalStuff",
		"AwesomeStuff",
		"BrainyStuff",
		"ColdStuff",
		"ComputerStuff",
		"CreepyStuff",
		"DangerousStuff",
		"FluffyStuff",
		"FusionStuff",
		"GlowyStuff",
		"GoldStuff",
		"HeartyStuff",
		"HeavyStuff",
		"HotStuff",
		"IckyStuff",
		"LiquidStuff",
		"PixellyStuff",
		"PlantStuff",
		"PortalStuff",
		"ShinyStuff",
		"SilverStuff",
		"SlimyStuff",
		"StinkyStuff",
		"StringyStuff",
		"SweetStuff",
		"StarryStuff",
		"HipStuff",
		"Medal",
		"SpookyStuff",
		"IcyStuff",
		"LuckyStuff",
		"EvilStuff",

	};
		
		private class NestedLootDB
		{
			static NestedLootDB(){}
			internal static readonly LootDB instance = new LootDB();
		}
		
		public static LootDB Instance
		{
			get
			{
				return NestedLootDB.instance;
			}
		}
		public List<LootDBRow> Rows = new List<LootDBRow>();
		
		LootDB()
		{
			
			Rows.Add(new LootDBRow("Null", "Null", "なし", "", "", "无", "Nullo", "Null", "없음", "", "Null", "Null" ) );
			Rows.Add(new LootDBRow("StickyStuff", "Sticky Stuff", "べたべたしたもの", "", "", "太空油料", "Roba appiccicosa", "Truc collant", "끈적거리는물건", "", "Липучка", "Manisan" ) );
			Rows.Add(new LootDBRow("SpikyStuff", "Spiky Stuff", "とがったもの", "", "", "等离子炸弹", "Roba acuminata", "Truc piquant", "뾰족한물건", "", "Шипастик", "Mungkin Durian" ) );
			Rows.Add(new LootDBRow("SpringyStuff", "Springy Stuff", "とびはねるもの", "", "", "强力弹簧", "Roba elastica", "Truc rebondissant", "탄력있는물건", "", "Пружина", "Spring" ) );
			Rows.Add(new LootDBRow("MetalStuff", "Metal Stuff", "金属のもの", "", "", "宇宙金属", "Roba metallica", "Truc clinquant", "철제물건", "", "Железяка", "Besi" ) );
			Rows.Add(new LootDBRow("AwesomeStuff", "Awesome Stuff", "すごいもの", "", "", "飞船配件", "Roba fenomenale", "Truc époustouflant", "멋진물건", "", "Ништяк", "Joystik" ) );
			Rows.Add(new LootDBRow("BrainyStuff", "Brainy Stuff", "かしこいもの", "", "", "超强大脑", "Roba sagace", "Truc intelligent", "똑똑한물건", "", "Мозги", "Otak Engkau" ) );
			Rows.Add(new LootDBRow("ColdStuff", "Cold Stuff", "冷たいもの", "", "", "冰激凌", "Roba fredda", "Truc rafraîchissant", "차가운물건", "", "Мороженка", "Ais Krim" ) );
			Rows.Add(new LootDBRow("ComputerStuff", "Computer Stuff", "コンピューターのもの", "", "", "高科技芯片", "Roba computer", "Truc informatisant", "컴퓨터물건", "", "Микросхема", "Chip" ) );
			Rows.Add(new LootDBRow("CreepyStuff", "Creepy Stuff", "不気味なもの", "", "", "生物头骨", "Roba raccapricciante", "Truc flippant", "오싹한물건", "", "Ужастик", "Tengkorak" ) );
			Rows.Add(new LootDBRow("DangerousStuff", "Dangerous Stuff", "危険なもの", "", "", "强力炸药", "Roba pericolosa", "Truc pétant", "위험한물건", "", "Опасная штука", "Haram" ) );
			Rows.Add(new LootDBRow("FluffyStuff", "Fluffy Stuff", "ふわふわしたもの", "", "", "太空灰霾", "Roba soffice", "Truc volant", "푹신한물건", "", "Пушистик", "Debu" ) );
			Rows.Add(new LootDBRow("FusionStuff", "Fusion Stuff", "溶けたもの", "", "", "金属熔炉", "Roba fusionica", "Truc puissant", "결합된물건", "", "Реактор", "Fusion" ) );
			Rows.Add(new LootDBRow("GlowyStuff", "Glowy Stuff", "輝くもの", "", "", "发光陨石", "Roba splendente", "Truc luminescent", "빛나는물건", "", "Светящаяся штука", "Radioaktif" ) );
			Rows.Add(new LootDBRow("GoldStuff", "Gold Stuff", "金色のもの", "", "", "宇宙金块", "Roba dorata", "Truc brillant", "황금물건", "", "Золотая штука", "Pokong" ) );
			Rows.Add(new LootDBRow("HeartyStuff", "Hearty Stuff", "温かいもの", "", "", "爱心", "Roba cuoricini", "Truc aimant", "원기왕성한물건", "", "Сердечко", "Love" ) );
			Rows.Add(new LootDBRow("HeavyStuff", "Heavy Stuff", "重いもの", "", "", "重力杠铃", "Roba pesante", "Truc pesant", "무거운물건", "", "Тяжелая штука", "Gym" ) );
			Rows.Add(new LootDBRow("HotStuff", "Hot Stuff", "熱いもの", "", "", "太空辣椒", "Roba piccante", "Truc brûlant", "뜨거운물건", "", "Острая штука", "Cili" ) );
			Rows.Add(new LootDBRow("IckyStuff", "Icky Stuff", "かゆいもの", "", "", "神秘眼球", "Roba disgustosa", "Truc dégoûtant", "기분나쁜물건", "", "Мерзкая штука", "???" ) );
			Rows.Add(new LootDBRow("LiquidStuff", "Liquid Stuff", "液体のもの", "", "", "蓝色液体", "Roba liquida", "Truc coulant", "액체형물건", "", "Жидкая штука", "Bubble Tea" ) );
			Rows.Add(new LootDBRow("PixellyStuff", "Pixelly Stuff", "ピクセル状のもの", "", "", "太空像素", "Roba pixell", "Truc pixellisant", "픽셀형물건", "", "Пиксельная штука", "Pixel" ) );
			Rows.Add(new LootDBRow("PlantStuff", "Plant Stuff", "植物のもの", "", "", "太空植物", "Roba vegetale", "Truc grossissant", "식물물건", "", "Растение", "Benih" ) );
			Rows.Add(new LootDBRow("PortalStuff", "Portal Stuff", "ポータルのもの", "", "", "空间传送门", "Roba portale", "Truc téléportant", "포탈물건", "", "Портал", "Portal" ) );
			Rows.Add(new LootDBRow("ShinyStuff", "Shiny Stuff", "光るもの", "", "", "宇宙水晶", "Roba brillante", "Truc luisant", "빛나는물건", "", "Блестяшка", "Bling Bling" ) );
			Rows.Add(new LootDBRow("SilverStuff", "Silver Stuff", "銀色のもの", "", "", "宇宙银块", "Roba argentea", "Truc en argent", "은제물건", "", "Серебряная штука", "Perak" ) );
			Rows.Add(new LootDBRow("SlimyStuff", "Slimy Stuff", "スライム状のもの", "", "", "高能量煤", "Roba viscida", "Truc gluant", "미끈거리는물건", "", "Слизь", "Slimy Stuff" ) );
			Rows.Add(new LootDBRow("StinkyStuff", "Stinky Stuff", "くさいもの", "", "", "原味内裤", "Roba puzzolente", "Truc puant", "냄새나는물건", "", "Вонючка", "Smelly" ) );
			Rows.Add(new LootDBRow("StringyStuff", "Stringy Stuff", "すじばったもの", "", "", "原始毛球", "Roba filante", "Truc filant", "지저분한물건", "", "Пряжа", "Benang" ) );
			Rows.Add(new LootDBRow("SweetStuff", "Sweet Stuff", "スイートなもの", "", "", "奇异糖果", "Roba dolce", "Truc apetissant", "달콤한물건", "", "Сладость", "Gula-Gula" ) );
			Rows.Add(new LootDBRow("StarryStuff", "Starry Stuff", "星状のもの", "", "", "太空流星", "Roba stellante", "Truc du firmament", "별같은물건", "", "Звездочка", "Bintang" ) );
			Rows.Add(new LootDBRow("HipStuff", "Hip Stuff", "おしゃれなもの", "", "", "高能相机", "Roba vintage", "Truc photographiant", "힙한물건", "", "Хипстерская штука", "Polaroid" ) );
			Rows.Add(new LootDBRow("Medal", "Medal", "メダル", "", "", "勋章", "Medaglia", "Médaille", "메달", "", "Медаль", "Medal" ) );
			Rows.Add(new LootDBRow("SpookyStuff", "Spooky Stuff", "不気味なもの", "", "", "南瓜灯", "Roba spettrale", "Truc effrayant", "무서운 물건", "", "ужасный штука", "" ) );
			Rows.Add(new LootDBRow("IcyStuff", "Icy Stuff", "氷もの", "", "", "太空雪花", "Roba ghiacciante", "Truc la glace", "얼음물건", "", "лед штука", "" ) );
			Rows.Add(new LootDBRow("LuckyStuff", "Lucky Stuff", "幸運なもの", "", "", "幸运物品", "Roba fortunata", "Truc chanceux", "럭키 물건", "", "везучий штука", "" ) );
			Rows.Add(new LootDBRow("EvilStuff", "Evil Stuff", "邪悪なもの", "", "", "邪物品", "Roba malvagia", "Truc mauvais", "사악한 물건", "", "Злые штука", "" ) );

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
		
		public LootDBRow GetRow(rowIds in_RowID)
		{
			LootDBRow ret = null;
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
		
		public LootDBRow GetRow(String in_RowString)
		{
			LootDBRow ret = null;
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
			Null,
			StickyStuff,
			SpikyStuff,
			SpringyStuff,
			MetalStuff,
			AwesomeStuff,
			BrainyStuff,
			ColdStuff,
			ComputerStuff,
			CreepyStuff,
			DangerousStuff,
			FluffyStuff,
			FusionStuff,
			GlowyStuff,
			GoldStuff,
			HeartyStuff,
			HeavyStuff,
			HotStuff,
			IckyStuff,
			LiquidStuff,
			PixellyStuff,
			PlantStuff,
			PortalStuff,
			ShinyStuff,
			SilverStuff,
			SlimyStuff,
			StinkyStuff,
			StringyStuff,
			SweetStuff,
			StarryStuff,
			HipStuff,
			Medal,
			SpookyStuff,
			IcyStuff,
			LuckyStuff,
			EvilStuff,

		}
	}
}
