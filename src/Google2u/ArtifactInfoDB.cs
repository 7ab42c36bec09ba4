/*
 * Holds localized descriptions for a fixed set of artifacts in a table built once in code.
 * ArtifactInfoDB is a lazily created singleton whose private constructor fills Rows with one
 * ArtifactInfoDBRow per artifact. The rows are added in the same order as the rowIds enum and the
 * rowNames array. The lookups turn an enum value, or a name parsed into one, into a list index, so
 * that shared order is what ties an ID to its text. Each row then hands out one of eleven language
 * columns, either by column name or by position.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Web;
using System.Collections.Generic;
using System.Text;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;


namespace Google2u {
/// <summary>
/// One artifact's text in eleven languages, marked serializable for Unity. Through IGoogle2uRow it
/// exposes its columns by name, by index and through the indexer.
/// </summary>
[Serializable]
public class ArtifactInfoDBRow : IGoogle2uRow
{
	/// <summary>
	/// Index 0 in GetStringDataByIndex. Each following field takes the next index, up to _Manglish
	/// at 10.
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
	/// Every argument must be non-null because each one is trimmed, so an input of "  Potato " is
	/// stored as "Potato".
	/// </summary>
	public ArtifactInfoDBRow(string __ID, string __English, string __Japanese, string __German, string __Spanish, string __Chinese, string __Italian, string __French, string __Korean, string __Portuguese, string __Russian, string __Manglish )
	{
		_English= __English.Trim();
		_Japanese= __Japanese.Trim();
		_German= __German.Trim();
		_Spanish= __Spanish.Trim();
		_Chinese= __Chinese.Trim();
		_Italian= __Italian.Trim();
		_French= __French.Trim();
		_Korean= __Korean.Trim();
		_Portuguese= __Portuguese.Trim();
		_Russian= __Russian.Trim();
		_Manglish= __Manglish.Trim();
	}
	
	/// <summary>
	/// Fixed at 11, one per language column, so the valid positions are 0 through 10.
	/// </summary>
	public int Length
	{
		get{ return 11; }
	}
	
	/// <summary>
	/// row[1] is the same as GetStringDataByIndex(1), which is the Japanese text.
	/// </summary>
	public string this[int i]
	{
		get { return GetStringDataByIndex(i); }
	}
	
	public string GetStringData(string colID)
	{
		string ret = string.Empty;
		
		// Matching is exact and case-sensitive. "english", an unknown name or null matches no
		// case, and the method returns the empty string from the initializer.
		switch(colID)
		{
			case ("English"): ret = _English.ToString(); break;
			case ("Japanese"): ret = _Japanese.ToString(); break;
			case ("German"): ret = _German.ToString(); break;
			case ("Spanish"): ret = _Spanish.ToString(); break;
			case ("Chinese"): ret = _Chinese.ToString(); break;
			case ("Italian"): ret = _Italian.ToString(); break;
			case ("French"): ret = _French.ToString(); break;
			case ("Korean"): ret = _Korean.ToString(); break;
			case ("Portuguese"): ret = _Portuguese.ToString(); break;
			case ("Russian"): ret = _Russian.ToString(); break;
			case ("Manglish"): ret = _Manglish.ToString(); break;
		}
				
		return ret;
	}

	public string GetStringDataByIndex(int index)
	{
		string ret = string.Empty;
		
		// Any index outside 0–10 falls through the switch and returns an empty string instead of
		// throwing.
		switch(index)
		{
			case (0): ret = _English.ToString(); break;
			case (1): ret = _Japanese.ToString(); break;
			case (2): ret = _German.ToString(); break;
			case (3): ret = _Spanish.ToString(); break;
			case (4): ret = _Chinese.ToString(); break;
			case (5): ret = _Italian.ToString(); break;
			case (6): ret = _French.ToString(); break;
			case (7): ret = _Korean.ToString(); break;
			case (8): ret = _Portuguese.ToString(); break;
			case (9): ret = _Russian.ToString(); break;
			case (10): ret = _Manglish.ToString(); break;
		}
		
		return ret;
	}
		
	// little convenience thing
	public override string ToString()
	{
		// Writes a "{Column : text} " pair for each of the eleven columns in declaration order.
		// Each pair ends with a space, so the result has a trailing space.
		System.Text.StringBuilder sb = new System.Text.StringBuilder ();
		sb.Append ("{English : " + _English.ToString() + "} ");
		sb.Append ("{Japanese : " + _Japanese.ToString() + "} ");
		sb.Append ("{German : " + _German.ToString() + "} ");
		sb.Append ("{Spanish : " + _Spanish.ToString() + "} ");
		sb.Append ("{Chinese : " + _Chinese.ToString() + "} ");
		sb.Append ("{Italian : " + _Italian.ToString() + "} ");
		sb.Append ("{French : " + _French.ToString() + "} ");
		sb.Append ("{Korean : " + _Korean.ToString() + "} ");
		sb.Append ("{Portuguese : " + _Portuguese.ToString() + "} ");
		sb.Append ("{Russian : " + _Russian.ToString() + "} ");
		sb.Append ("{Manglish : " + _Manglish.ToString() + "} ");
		return sb.ToString ();
	}
}

/// <summary>
/// The only instance comes from Instance because the constructor is private.
/// </summary>
public sealed class ArtifactInfoDB : IGoogle2uDB
{
	
	/// <summary>
	/// Entry i names Rows[i] and matches the rowIds member whose value is i. Adding or reordering
	/// an artifact means changing this array, the enum and the constructor together.
	/// </summary>
	public string[] rowNames = new string[] {
		"Null",
		"Potato",
		"IPM",
		"SbammuzStar",
		"OnzeOrb",
		"StemoPodBank",
		"MajoraJunoShield",
		"DezaRuu",
		"Crishinirite",
		"BambLostTeddy",
		"BigBlueBox"};
	
	/// <summary>
	/// Lookups index this list by position, so inserting or removing entries at runtime would shift
	/// every later row away from its ID.
	/// </summary>
	public List<ArtifactInfoDBRow> Rows = new List<ArtifactInfoDBRow>();
	
	#region singleton code
	public static ArtifactInfoDB Instance
	{
		get { return NestedArtifactInfoDB.instance; }
	}
	/// <summary>
	/// Keeping the instance in a nested class delays construction until Instance is first read. The
	/// runtime runs that static initialization only once, even when several threads read Instance.
	/// </summary>
	private class NestedArtifactInfoDB
	{
		static NestedArtifactInfoDB() { }
		// explicit static constructor to tell C# compiler
		// not to mark type as beforefieldinit.
		internal static readonly ArtifactInfoDB instance = new ArtifactInfoDB();
	}
	#endregion

	private ArtifactInfoDB()
	{
		// Index 0 belongs to rowIds.Null. Every language is empty here, so this lookup succeeds
		// but returns "" for any column.
		Rows.Add(new ArtifactInfoDBRow("Null" , "" , "" , "" , "" , "" , "" , "" , "" , "" , "" , ""));
		// The descriptions are composite-format templates with a {0} slot for a number. Columns
		// left as "" have no text in that language.
		Rows.Add(new ArtifactInfoDBRow("Potato" , "The last potato from Earth. Said to be the origins of all carbon-based life. Grants +{0}% Max HP." , "地球産の最後のジャガイモ。すべての炭素系生物の起源と言われている。最大HPを+{0}%アップする。" , "" , "" , "地球上的最后一枚土豆， 据说是所有碳基生命的源头。 最大生命值+{0}%。" , "L'ultima patata della Terra. Ha detto di essere l'origine di tutta la vita basata sul carbonio. Contribuisce + {0}% dei PV massimi." , "La toute dernière patate de la Terre. On dit qu'elle est à l'origine de la vie. Octroie +{0} % de PV max." , "지구의 마지막 감자입니다. 탄소 기반 생명의 근원으로 알려져 있습니다. 최대 HP의 +{0}%를 줍니다." , "" , "Последняя картошка с земли Считается источником углеродной формы жизни. +{0}% к макс. ОЖ." , "Just a kentang. Grants +{0}% Max HP."));
		Rows.Add(new ArtifactInfoDBRow("IPM" , "A transdimensional relic. {0}% chance to inflict a random debuff when breaking a BOOM BLOCK." , "次元を超える遺物。ボムブロックを破壊すると{0}%の確率でランダムにデバフをもたらす。" , "" , "" , "一件跨维度圣物。在破坏爆炸方块时， 有{0}%的几率造成随机负面状态。" , "Una reliquia transdimensionale. {0}% di possibilità di infliggere una maledizione quando si frantuma un blocco esplosivo BOOM. " , "Une relique transdimensionnelle. {0} % de chances d'infliger un débuff aléatoire en détruisant un BLOC BOUM." , "초차원적 유물. {0}% 확률로 붐 블록을 부수는 무작위 디버프를 가합니다." , "" , "Реликт из другого измерения. {0}% шанс наложить случайный отрицательный эффект при взрыве БУМ-БЛОКА." , "Makes good kaya toast. {0}% chance to inflict a random debuff when breaking a BOOM BLOCK."));
		Rows.Add(new ArtifactInfoDBRow("SbammuzStar" , "A rare crystallized star essence. {0}% chance to spawn double plasma shots from breaking blocks." , "レアな星のエッセンス。ブロックを破壊すると{0}%の確率でダブルプラズマショットを発生する。" , "" , "" , "一块稀有的结晶星髓。在破坏方块时， 有{0}%的几率施放双倍的等离子飞弹。" , "Una rara essenza di stella cristallizzata. Viene generato un doppio colpo al plasma con una probabilità del {0}%, quando si frantumati i blocchi. " , "Une essence d'étoile cristallisée très rare. {0} % de chances de faire apparaître le double de tirs plasma en détruisant des blocs." , "희귀한 수정체 별 정수입니다. {0}% 확률로 블록을 부수면 더블 플라스마 공격을 사용합니다." , "" , "Редкая кристаллизированная звездная эссенция. {0}% шанс вызвать удвоенные плазма-выстрелы при взрыве блоков." , "Cool star. Shines bright. {0}% chance to spawn double plasma shots from breaking blocks."));
		Rows.Add(new ArtifactInfoDBRow("OnzeOrb" , "A celestial eyeball. {0}% chance to stun enemies when breaking a BOOM BLOCK." , "" , "" , "" , "一只苍天之眼。在破坏爆炸方块时， 有{0}%的几率使敌人晕眩。" , "Un bulbo oculare celeste. {0}% di possibilità di stordire i nemici quando frantumi un blocco esplosivo BOOM. " , "Un globe oculaire céleste. {0} % de chances d'étourdir les ennemis en détruisant un BLOC BOUM." , "" , "" , "Небесный глаз. {0}% шанс оглушить врага при взрыве БУМ-БЛОКА." , "Robot eyes. Quite terrer. {0}% chance to stun enemies when you break a BOOM BLOCK."));
		Rows.Add(new ArtifactInfoDBRow("StemoPodBank" , "A curious gizmo created by the enigmatic Mr.Stemo. Gain extra {0}% coins from all chests." , "謎めいたミスター・ステモが作った好奇心旺盛なギズモ。すべての箱から獲得するコインが{0}%増量。" , "" , "" , "一件由神秘人斯德摩先生制作的奇怪小发明。 从所有宝箱中获得的金币额外增加{0}%。" , "Un curioso aggeggio creato dall'enigmatico Mr.Stemo. Guadagni monete extra {0}% da tutte le casse." , "Un drôle de bidule mis au point par l'énigmatique M. Stemo. Ajoute {0} % de pièces en plus à tous les coffres." , "불가사의한 스테모 씨가 만든호기심많은 기즈모입니다. 모든 보물 상자로부터 {0}% 의추가 동전을 얻습니다." , "" , "Любопытное устройство, созданное загадочным мистером Стемо. На {0}% больше монет из всех сундуков." , "A bit haram but gives money. Get extra {0}% coins from all chests."));
		Rows.Add(new ArtifactInfoDBRow("MajoraJunoShield" , "A shield forged by a legendary star viking. Gain a shield with {0} defense every wave." , "有名な伝説のバイキングによって作られた盾。ウェーブごとに防御力{0} のシールドを獲得する。" , "" , "" , "一面由传说中的星际海盗锻造的护盾。 在每一波战斗时， 获得一层带有{0}防御力的护盾。" , "Uno scudo forgiato da una leggendaria stella vichinga. Ottieni uno scudo con {0} di difesa ad ogni ondata." , "Un bouclier forgé par un Viking héroïque légendaire. Octroie un bouclier de {0} points de défense à chaque vague." , "전설의별바이킹이만든방패입니다. 웨이브마다{0} 방어력실드를얻습니다." , "" , "Щит, выкованный легендарным звездным викингом. Щит с защитой {0} на каждой волне." , "A shield from pokong. Gain a shield with {0} defense every wave."));
		// This text has no {0}, so formatting it with a value leaves it unchanged.
		Rows.Add(new ArtifactInfoDBRow("DezaRuu" , "Taking block damage doubles next attack power." , "" , "" , "" , "？？？" , "???" , "???" , "" , "" , "???" , "???"));
		Rows.Add(new ArtifactInfoDBRow("Crishinirite" , "A rock forged from the heart of dying galaxies. +{0} HP when breaking blocks." , "消滅寸前の銀河のコア。 ブロックを壊して10 HPを得る" , "" , "" , "濒临灭绝的星系核心。 打破方块时并获得 +{0} HP" , "Una roccia unica nel suo genere, forgiata dal cuore delle galassie morenti. + {0} HP quando si rompono i blocchi." , "Forgée au cœur des galaxies mourantes. + {0} HP lorsque des blocs se brisent." , "멸종 위기에 놓인 은하계의 핵심.  상자를 깨고 10 HP를 얻을 때" , "" , "Выковано в сердце умирающих галактик. + {0} HP, когда блоки ломаются." , ""));
		Rows.Add(new ArtifactInfoDBRow("BambLostTeddy" , "BambLostTeddy" , "バムのなくしたテディー" , "" , "" , "班布丢失的泰迪" , "Teddy il Bambù perduto" , "Ourson perdu de Bamb" , "밤비가테디를잃다" , "" , "Потерянный мишка Бамб" , "BambLostTeddy"));
		Rows.Add(new ArtifactInfoDBRow("BigBlueBox" , "" , "消滅寸前の銀河のコアから採取された特殊な岩石。チームが+{0}の酸性攻撃を獲得する。" , "" , "" , "一块来自垂死星系中心的独特石头。 全队强酸攻击强度+{0}。" , "Una roccia unica nel suo genere, forgiata dal cuore delle galassie morenti. La squadra guadagna + {0} dal potere acido d'attacco." , "Une roche unique élaborée à partir des cœurs des galaxies mourantes. L'équipe obtient +{0} à la puissance d'attaque acide." , "죽어가는은하계의심장부에서가져온돌로만들었습니다. 팀이+{0} 산성공격력을얻습니다." , "" , "Единственный в своем роде камень из сердца умирающей галактики. Команда получает +{0} к силе кислотной атаки." , "The English translation sounds quite epic but anyway team gains +{0} acid attack power."));
	}

	/// <summary>
	/// For example, "IPM" parses to rowIds.IPM, which has the value 2, so the method returns
	/// Rows[2], the third row added.
	/// </summary>
	public IGoogle2uRow GetGenRow(string in_RowString)
	{
		IGoogle2uRow row = null;
		try {
			// Enum.Parse also accepts numeric strings, so "3" gives Rows[3]. Several inputs raise
			// an ArgumentException or one of its subclasses, and the catch below handles all of
			// them: a name that is not a member, null, or a number past the last row (the list
			// indexer throws for that one).
			row = Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)];
		} catch (System.ArgumentException) {
			Debug.LogError(in_RowString +  " is not a member of the rowIds enumeration.");
		}
		// On failure the error is logged and null is returned, so callers must handle null.
		return row;
	}


	/// <summary>
	/// The enum's numeric value is used directly as the list index, and the row is returned typed
	/// as the interface.
	/// </summary>
	public IGoogle2uRow GetGenRow(rowIds in_RowID)
	{
		IGoogle2uRow row = null;
		try {
			row = Rows[(int)in_RowID];
		} catch (System.Collections.Generic.KeyNotFoundException e){
			Debug.LogError(in_RowID + " not found: " + e.Message);
		}
		return row;
	}

	/// <summary>
	/// Returns the concrete row type, so callers can read the language fields without a cast.
	/// </summary>
	public ArtifactInfoDBRow GetRow(rowIds in_RowID)
	{
		ArtifactInfoDBRow row = null;
		try {
			row = Rows[(int)in_RowID];
		} catch (System.Collections.Generic.KeyNotFoundException e){
			Debug.LogError(in_RowID + " not found: " + e.Message);
		}
		return row;
	}
	
	public ArtifactInfoDBRow GetRow(string in_RowString)
	{
		ArtifactInfoDBRow row = null;
		try {
			// Parsing and failure handling work as in GetGenRow(string), returning null after
			// logging.
			row = Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)];
		} catch (System.ArgumentException) {
			Debug.LogError(in_RowString +  " is not a member of the rowIds enumeration.");
		}
		return row;
	}

	
	#region Enums
	/// <summary>
	/// Values run from Null = 0 to BigBlueBox = 10 in declaration order, and these values are the
	/// indexes into Rows.
	/// </summary>
	public enum rowIds
	{ 
		Null,
		Potato,
		IPM,
		SbammuzStar,
		OnzeOrb,
		StemoPodBank,
		MajoraJunoShield,
		DezaRuu,
		Crishinirite,
		BambLostTeddy,
		BigBlueBox
	}
	#endregion
	

}
}
