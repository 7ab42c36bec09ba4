/*
 * Holds a fixed table of mission log sentences, 59 rows keyed by the rowIds enumeration, each
 * given as an ID plus eleven strings in several languages. The table is one lazily created
 * instance whose private constructor fills Rows in enum order, so an enum value cast to int is the
 * row's list position. Callers reach rows through Instance by enum value or by member name, and a
 * failed name lookup is logged through Unity's Debug.LogError and yields null. A serializable row
 * type, PromptsDBRow, holds eleven trimmed language strings that can be read by position, by
 * column name or as one combined string.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq; // Requires .NET 3.5 or newer
using Google2u;

namespace Google2u
{
  /// <summary>
  /// Implements IGoogle2uDB so rows can be fetched as IGoogle2uRow through GetGenRow, or as
  /// MissionLogDBRow through GetRow.
  /// </summary>
  public sealed class MissionLogDB : IGoogle2uDB
  {
    #region Singleton
    /// <summary>
    /// Single shared table; the first read of this property causes the nested holder to build it,
    /// and every later read returns that same object.
    /// </summary>
    public static MissionLogDB Instance
    {
      get { return NestedMissionLogDB.instance; }
    }

    /// <summary>
    /// Holder type for the lazy singleton: its static field is set up only when the type is first
    /// touched, which happens inside Instance.
    /// </summary>
    private class NestedMissionLogDB
    {
      /// <summary>
      /// The explicit static constructor, though empty, means the type is initialized exactly at
      /// first use and not at some earlier point the runtime may pick, so the table is not built
      /// until Instance is read.
      /// </summary>
      static NestedMissionLogDB() { }
      /// <summary>
      /// The runtime runs type initialization once, even when several threads race on it, so only
      /// one MissionLogDB is ever constructed through this field.
      /// </summary>
      internal static readonly MissionLogDB instance = new MissionLogDB();
    }
    #endregion

    /// <summary>
    /// Member order is load-bearing: each member's integer value, from StartEncounter = 0 to MVP =
    /// 58, must equal the position of its row in Rows and its name in rowNames.
    /// </summary>
    public enum rowIds
    {
      /// <summary>
      /// The trailing comma after MVP is legal C# syntax and adds no member, so the enum still has
      /// 59 values.
      /// </summary>
      StartEncounter
      , BadFeeling
      , ItsATrap
      , LaserMirror
      , TummyAche
      , Tripped
      , BoobyTrap
      , Ambushed
      , Forgot
      , Quarrel
      , Lost
      , Map
      , Refuel
      , WeaponJam
      , Captured
      , Snacks
      , JetpackFailed
      , ZorgonLeeches
      , Backflip
      , ComboFail
      , SabotagePod
      , LostHealthPack
      , SuperMiss
      , Cold
      , Panic
      , Confuse
      , Slimed
      , Teleport
      , Fever
      , Stolen
      , Gum
      , Hacked
      , Wifi
      , CriticalHit
      , NoScope
      , PrecursorRune
      , ComboSuccess
      , Plan
      , WinningSpree
      , Alliance
      , Espionage
      , Lucky
      , PlotArmor
      , Undercover
      , SabotageSupplies
      , Scan
      , ApplePie
      , JetpackSupercharged
      , IceCream
      , GoodFeeling
      , AllYourBase
      , HighGround
      , Calibration
      , Potg
      , Outmaneuver
      , Meme
      , Download
      , Sudoku
      , MVP
    ,
    }
    /// <summary>
    /// Same 59 names, in the same order as rowIds, which allows a position to be mapped back to a
    /// row name without calling Enum.GetName.
    /// </summary>
    public string[] rowNames = new string[] {"StartEncounter","BadFeeling","ItsATrap","LaserMirror","TummyAche","Tripped","BoobyTrap","Ambushed","Forgot","Quarrel","Lost","Map","Refuel","WeaponJam","Captured","Snacks","JetpackFailed","ZorgonLeeches","Backflip","ComboFail","SabotagePod","LostHealthPack","SuperMiss","Cold","Panic","Confuse","Slimed","Teleport","Fever","Stolen","Gum","Hacked","Wifi","CriticalHit","NoScope","PrecursorRune","ComboSuccess","Plan","WinningSpree","Alliance","Espionage","Lucky","PlotArmor","Undercover","SabotageSupplies","Scan","ApplePie","JetpackSupercharged","IceCream","GoodFeeling","AllYourBase","HighGround","Calibration","Potg","Outmaneuver","Meme","Download","Sudoku","MVP"};
    /// <summary>
    /// Filled once in the constructor; public and mutable, so any insert or removal would move rows
    /// away from their rowIds positions.
    /// </summary>
    public List<MissionLogDBRow> Rows = new List<MissionLogDBRow>();

    /// <summary>
    /// Private, so the only instance is the one the nested holder creates; each Add below must stay
    /// in rowIds order, because lookups index Rows by the enum's integer value and not by the ID
    /// string.
    /// </summary>
    private MissionLogDB()
    {
      // Each row gets its ID followed by eleven strings; in every row here the third, fourth,
      // tenth and twelfth arguments are empty, and StartEncounter is the only text with no {0}
      // marker.
      Rows.Add(new MissionLogDBRow("StartEncounter","The team encountered enemy forces","チームが敵軍に遭遇","","","团队遭遇了敌军势力","La squadra ha incontrato delle forze nemiche","L'équipe est tombée sur des forces ennemies","팀이 적군을 만났습니다.","","Команда столкнулась со вражескими силами",""
        ));
      Rows.Add(new MissionLogDBRow("BadFeeling","{0} had a bad feeling about this","{0} は嫌な予感がする","","","{0} 有种不详的预感","{0} ha avuto una brutta sensazione a riguardo","{0} n'avait pas un bon pressentiment","{0} 안 좋은예감이 듭니다.","","{0} предчувствует, что все обернется плохо",""
        ));
      Rows.Add(new MissionLogDBRow("ItsATrap","{0} realises it's a TRAP","{0} はこれが罠であることに気づく","","","{0} 意识到这是个陷阱","{0} si rende conto che è in TRAPPOLA","{0} se rend compte que c'est un PIÈGE","{0} 덫인 것을 눈치챘습니다.","","{0} понимает, что это ЛОВУШКА",""
        ));
      Rows.Add(new MissionLogDBRow("LaserMirror","{0} fired a laser at a mirror","{0} は鏡に向かってレーザーを発射","","","{0} 对着镜子发射了一束激光","{0} ha sparato un laser su uno specchio","{0} a tiré un laser sur un miroir","{0} 거울에레이저를쐈습니다.","","{0} попадает лазером в зеркало",""
        ));
      Rows.Add(new MissionLogDBRow("TummyAche","{0} had a tummy ache","{0} はお腹が痛い","","","{0} 肚子痛","{0} ha avuto un mal di pancia","{0} a eu mal au ventre","{0} 복통이생겼습니다.","","{0} страдает от боли в животе",""
        ));
      Rows.Add(new MissionLogDBRow("Tripped","{0} tripped and fell","{0} はつまずいて転んだ","","","{0} 摔了一跤","{0} è inciampato ed è caduto","{0} a trébuché et fait une chute","{0} 자빠졌습니다.","","{0} спотыкается и падает",""
        ));
      Rows.Add(new MissionLogDBRow("BoobyTrap","{0} triggered a booby trap","{0} は仕掛け爆弾を作動させた","","","{0} 触发了爆炸陷阱","{0} ha innescato una trappola esplosiva","{0} a déclenché un piège","{0} 부비 트랩을 건드렸습니다.","","{0} наступает на мину",""
        ));
      Rows.Add(new MissionLogDBRow("Ambushed","{0} was ambushed","{0} は奇襲攻撃を受けた","","","{0} 遭到了埋伏","{0} è stato teso un'imboscata","{0} a subi une embuscade","{0} 습격당했습니다.","","{0} попадает в засаду",""
        ));
      Rows.Add(new MissionLogDBRow("Forgot","{0} forgot what the mission was about","{0} は何のミッションか忘れた","","","{0} 忘记了任务内容","{0} ha dimenticato qual era la missione","{0} a oublié le but de la mission","{0} 임무가뭐였는지잊었습니다.","","{0} забывает, в чем заключалось задание",""
        ));
      // Quarrel is rowIds value 9, so this is Rows[9]; it is one of three rows, with ComboFail and
      // ComboSuccess, whose texts carry both a {0} and a {1} marker.
      Rows.Add(new MissionLogDBRow("Quarrel","{0} had a fight with {1}","{0} は{1}と戦った","","","{0} 和{1}打了一架","{0} ha litigato con {1}","{0} a eu une dispute avec {1}","{0} {1}과(와)의 전투를 치렀습니다.","","{0} и {1} ссорятся",""
        ));
      Rows.Add(new MissionLogDBRow("Lost","{0} was lost","{0} は失われた","","","{0} 迷路了","{0} si è smarrita","{0} a perdu son chemin","{0} 패배했습니다.","","{0} теряется",""
        ));
      Rows.Add(new MissionLogDBRow("Map","{0} lost the map","{0} は地図を失った","","","{0} 丢失了地图","{0} ha perso la mappa","{0} a perdu la carte","{0} 지도를잃어버렸습니다.","","{0} теряет карту",""
        ));
      Rows.Add(new MissionLogDBRow("Refuel","{0} forgot to refuel the ship","{0} は宇宙船の燃料補充を忘れた","","","{0} 忘了给飞船加油","{0} ha dimenticato di rifornire di carburante la nave","{0} a oublié de faire le plein du vaisseau","{0} 배에 연료 넣는 것을 잊었습니다.","","{0} забывает заправить корабль",""
        ));
      Rows.Add(new MissionLogDBRow("WeaponJam","{0}'s weapon jammed","{0}の武器が故障した","","","{0} 的武器卡壳了","L'arma di {0} si è inceppata","{0}a subi un enrayement de son arme","{0}무기가망가졌습니다.","","{0}не может справиться с заклинившим оружием",""
        ));
      Rows.Add(new MissionLogDBRow("Captured","{0} was captured","{0} は捕獲された","","","{0} 被俘获了","{0} è stato catturato","{0} est en captivité","{0} 포획당했습니다.","","{0} попадает в плен",""
        ));
      Rows.Add(new MissionLogDBRow("Snacks","{0} bought the wrong snacks","{0} は間違ったおやつを持ってきた","","","{0} 买错了零食","{0} ha comprato gli snack sbagliati","{0} n'a pas acheté les bons en-cas","{0} 간식을잘못 샀습니다.","","{0} съедает неудачную еду",""
        ));
      Rows.Add(new MissionLogDBRow("JetpackFailed","{0}'s jetpack malfunctioned","{0}のジェットパックに不具合が発生","","","{0} 的喷气背包出了故障","Il jetpack di {0} non funzionava correttamente","{0}a eu une panne de propulseur","{0}제트팩이 고장났습니다.","","{0}не может запустить реактивный ранец",""
        ));
      Rows.Add(new MissionLogDBRow("ZorgonLeeches","{0} was attacked by Zorgon leeches","{0} はゾルゴンのヒルに攻撃された","","","{0} 遭到了左根水蛭的攻击","{0} è stato attaccato dalle sanguisughe di Zorgon","{0} a subi une attaque des sangsues de Zorgon","{0} 조르곤거머리들의공격을 받았습니다.","","{0} сталкивается с зоргоновскими пиявками",""
        ));
      Rows.Add(new MissionLogDBRow("Backflip","{0} failed a cool backflip","{0} はバック転に失敗した","","","{0} 的超酷后空翻失败","{0} ha fallito un mirabolante salto mortale all'indietro","{0} n'a pas réussi son salto arrière","{0} 멋진 공중제비에실패했습니다.","","{0} падает в попытке сделать крутой сальто",""
        ));
      // ComboFail, at position 19, names two actors with {0} and {1}, as ComboSuccess does at
      // position 36.
      Rows.Add(new MissionLogDBRow("ComboFail","{0} and {1} failed a combo attack","{0} と{1}はコンボ攻撃で失敗した","","","{0} 和{1}连击失败","{0} e {1} hanno fallito un attacco combinato","{0} et {1} ont raté une attaque combo","{0} 그리고{1}이(가) 콤보 공격에 실패했습니다.","","{0} и {1} проваливают комбоатаку",""
        ));
      Rows.Add(new MissionLogDBRow("SabotagePod","{0}'s pod was sabotaged","{0}のポッドが工作された","","","{0} 的太空舱被破坏","Il pod di {0} è stato sabotato","{0}a subi un sabotage de son module","{0}포드가파괴당했습니다.","","{0}теряет под из-за саботажников",""
        ));
      Rows.Add(new MissionLogDBRow("LostHealthPack","{0} lost a health pack","{0} は体力パックを失った","","","{0} 弄丢了医疗包","{0} ha perso una confezione della salute","{0} a perdu une trousse de soins","{0} 체력 팩을 잃었습니다.","","{0} теряет аптечку",""
        ));
      Rows.Add(new MissionLogDBRow("SuperMiss","{0}'s super attack missed","{0}のスーパー攻撃が外れた","","","{0} 的超级攻击打偏了","Il superattacco di {0} ha mancato il bersaglio","{0}a raté sa Super attaque","{0}슈퍼 공격이 빗나갔습니다.","","{0}промахивается своей суператакой",""
        ));
      Rows.Add(new MissionLogDBRow("Cold","{0} caught a cold","{0} は風邪をひいた","","","{0} 感冒了","{0} ha preso un raffreddore","{0} a attrapé un rhume","{0} 감기에걸렸습니다.","","{0} простужается",""
        ));
      Rows.Add(new MissionLogDBRow("Panic","{0} had a panic attack","{0} はパニック発作を起こした","","","{0} 受到了混乱攻击","{0} ha avuto un attacco di panico","{0} a fait une crise de panique","{0} 공황 발작을 겪었습니다.","","{0} становится жертвой паники",""
        ));
      Rows.Add(new MissionLogDBRow("Confuse","{0} was a little confused","{0} はちょっと混乱した","","","{0} 有一点困惑","{0} era un po' confuso","{0} avait l'esprit un peu confus","{0} 약간 혼란스럽습니다.","","{0} малость запутывается",""
        ));
      Rows.Add(new MissionLogDBRow("Slimed","{0} got slimed","{0} はスライムをかけられた","","","{0} 被史莱姆黏了一身","{0} si è insudiciato di bava viscida","{0} a pris une vague de matière gluante","{0} 슬라임이 되었습니다.","","{0} вляпывается в слизь",""
        ));
      Rows.Add(new MissionLogDBRow("Teleport","{0} got teleported to the wrong coordinates","{0} は間違った場所に転送された","","","{0} 传送去了错误的坐标","{0} è stato teleportato alle coordinate sbagliate","{0} n'a pas réussi sa téléportation aux bonnes coordonnées","{0} 잘못된좌표로 순간이동했습니다.","","{0} телепортируется по неправильным координатам",""
        ));
      Rows.Add(new MissionLogDBRow("Fever","{0} had a fever","{0} は熱が出た","","","{0} 发烧了","{0} ha avuto la febbre","{0} a eu de la fièvre","{0} 열이 납니다.","","{0} заболевает гриппом",""
        ));
      Rows.Add(new MissionLogDBRow("Stolen","{0}'s HoloComm was stolen","{0}のホロコムが盗まれた","","","{0} 的全息通讯器被偷了","L'HoloComm di {0} è stato rubato","{0}a subi un vol de son holocomm","{0}홀로콤을 도난당했습니다.","","{0}остается без голо-комма — его украли",""
        ));
      Rows.Add(new MissionLogDBRow("Gum","{0} stepped on gum","{0} はガムを踏んだ","","","{0} 踩到了口香糖","{0} ha calpestato una gomma","{0} a marché sur un chewing-gum","{0} 껌을 밟았습니다.","","{0} наступает на жвачку",""
        ));
      Rows.Add(new MissionLogDBRow("Hacked","{0}'s computer was hacked","{0}のコンピューターがハッキングされた","","","{0} 的电脑被黑了","Il computer di {0} è stato Hackerato","{0}a subi un piratage de son ordinateur","{0}컴퓨터가 해킹당했습니다.","","{0}остается без компьютера — его взломали",""
        ));
      Rows.Add(new MissionLogDBRow("Wifi","{0} had bad wifi reception","{0} のWIFI接続が弱い","","","{0} 的无线网信号弱","{0} ha avuto una cattiva ricezione del Wi-Fi","{0} n'avait pas une bonne connexion Wi-Fi","{0} Wi-Fi 감도가 안좋습니다.","","{0} не может поймать wi-fi",""
        ));
      Rows.Add(new MissionLogDBRow("CriticalHit","{0} shot a critical hit","{0} はクリティカルヒットをお見舞いした","","","{0} 射出了致命一击","{0} ha lanciato un colpo critico","{0} a réussi un coup critique","{0} 치명타를 맞혔습니다.","","{0} попадает в уязвимое место",""
        ));
      Rows.Add(new MissionLogDBRow("NoScope","{0} did a 360 no scope","{0} は360ノースコープを決めた","","","{0} 玩了一把360度盲狙","{0} ha fatto un 360° senza scopo","{0} a tiré sans viser, en faisant un 360","{0} 스코프없이 360킬을 했습니다.","","{0} выполняет 360 No Scope",""
        ));
      Rows.Add(new MissionLogDBRow("PrecursorRune","{0} discovered a Precursor rune","{0} は古代の神々のルーンを発見した","","","{0} 发现了先驱的符文","{0} ha scoperto una runa dei Precursori","{0} a découvert une rune de précurseur","{0} 전조 룰을 발견했습니다.","","{0} обнаруживает руну-предшественницу",""
        ));
      Rows.Add(new MissionLogDBRow("ComboSuccess","{0} and {1} did an awesome combo attack","{0} と{1}は見事なコンボ攻撃を決めた","","","{0} 和{1}打出了厉害的连击","{0} e {1} hanno fatto un fenomenale attacco combinato","{0} et {1} ont réussi une belle attaque combo","{0} 그리고{1}이(가) 멋진 콤보공격을 했습니다.","","{0} и {1} выполняют блестящую комбо-атаку",""
        ));
      Rows.Add(new MissionLogDBRow("Plan","{0} devised a foolproof plan","{0} は簡単な計画を考えた","","","{0} 制定了万无一失的计划","{0} ha ideato un piano infallibile","{0} a mis au point un plan infaillible","{0} 간단한계획을 고안했습니다.","","{0} придумывает план с защитой от дурака",""
        ));
      Rows.Add(new MissionLogDBRow("WinningSpree","{0} is on a winning spree","{0} は絶好調","","","{0} 正在迈向胜利","{0} è su una baldoria vincente","{0} est en veine","{0} 연승 중입니다.","","{0} продолжает победную серию",""
        ));
      Rows.Add(new MissionLogDBRow("Alliance","{0} formed an alliance with some rebels","{0} は反乱軍と同盟を組んだ","","","{0} 与一些叛党结成了同盟","{0} ha stretto un'alleanza con alcuni ribelli","{0} a formé une alliance avec des rebelles","{0} 저항군과 동맹을형성했습니다.","","{0} формирует союз с повстанцами",""
        ));
      Rows.Add(new MissionLogDBRow("Espionage","{0} stole enemy plans","{0} は敵の計画を盗んだ","","","{0} 盗取了敌人的计划","{0} ha rubato i piani dei nemici","{0} a volé les plans ennemis","{0} 적 계획을 훔쳤습니다.","","{0} крадет планы врага",""
        ));
      Rows.Add(new MissionLogDBRow("Lucky","{0} is feeling lucky","{0} はラッキーな気分","","","{0} 感觉很幸运","{0} si sente imbattibile ","{0} se sent en veine","{0} 예감이좋습니다.","","{0} предчувствует удачный день",""
        ));
      Rows.Add(new MissionLogDBRow("PlotArmor","{0} was saved by plot armor","{0} はご都合主義に助けられた","","","{0} 被主角光环救下了","{0} è stato salvato dalla trama nell'armatura","{0} a survécu grâce à son armure de scénario","{0} 플롯 방어구 덕분에 살았습니다.","","{0} спасается благодаря сюжетной броне",""
        ));
      Rows.Add(new MissionLogDBRow("Undercover","{0}'s undercover disguise worked","{0}の変装がうまくいった","","","{0} 的卧底伪装奏效了","Il travestimento sotto copertura di {0} ha funzionato","{0}a réussi à s'infiltrer en se déguisant","{0}위장이효과를 보았습니다.","","{0}блестяще работает под прикрытием",""
        ));
      Rows.Add(new MissionLogDBRow("SabotageSupplies","{0} sabotaged enemy supplies","{0} は敵の補給品に工作した","","","{0} 破坏了敌人的供给","{0} ha sabotato i rifornimenti dei nemici ","{0} a saboté le ravitaillement ennemi","{0} 적 보급품을 습격했습니다.","","{0} взрывает вражеские припасы",""
        ));
      Rows.Add(new MissionLogDBRow("Scan","{0} scanned for enemy weaknesses","{0} は敵の弱点を探した","","","{0} 扫描了敌人的弱点","{0} ha scansionato le debolezze nemiche","{0} a étudié les faiblesses de l'ennemi","{0} 적 약점을 스캔했습니다.","","{0} находит слабость врага",""
        ));
      Rows.Add(new MissionLogDBRow("ApplePie","{0}'s apple pie came out great","{0}のアップルパイはおいしくできた","","","{0} 的苹果派棒极了","La torta di mele di {0} è venuta alla grande","{0}a réussi une superbe tarte aux pommes","{0}사과 파이가 맛있게 나왔습니다.","","{0}печет прекрасный яблочный пирог",""
        ));
      Rows.Add(new MissionLogDBRow("JetpackSupercharged","{0}'s jetpack was supercharged","{0}のジェットパックがスーパーチャージされた","","","{0} 的喷气背包超级充能完毕","Il jetpack di {0} era sovraccaricato","{0}avait un propulseur chargé à fond","{0}제트팩이 슈퍼 충전되었습니다.","","{0}получает суперзаряд для реактивного ранца",""
        ));
      Rows.Add(new MissionLogDBRow("IceCream","{0} bought everyone ice cream","{0} は皆にアイスクリームを持ってきた","","","{0} 给每个人买了冰淇淋","{0} ha comprato a tutti dei gelati","{0} a acheté des glaces à tout le monde","{0} 모두에게 아이스크림을 샀습니다.","","{0} покупает для всех мороженое",""
        ));
      Rows.Add(new MissionLogDBRow("GoodFeeling","{0} had a good feeling about this","{0} は嬉しい予感がする","","","{0} 有很好的预感","{0} ha avuto un buon feeling a riguardo","{0} avait un bon pressentiment","{0} 이번 일의 예감이좋습니다.","","{0} предчувствует, что все обернется хорошо",""
        ));
      Rows.Add(new MissionLogDBRow("AllYourBase","{0} hacked all their base","{0} は奴らの基地を全部ハッキングした","","","{0} 黑入了他们所有的基地","{0} ha hackerato tutta la loro base","{0} a piraté leur base","{0} 기지를모두 해킹했습니다.","","{0} взламывает все вражеские базы",""
        ));
      Rows.Add(new MissionLogDBRow("HighGround","{0} secured the higher ground","{0} は高地を確保した","","","{0} 占领了制高点","{0} ha protetto sul terreno più alto","{0} a pris une position en hauteur","{0} 고지대를 점령했습니다.","","{0} занимает высоту",""
        ));
      Rows.Add(new MissionLogDBRow("Calibration","{0} calibrated the pods","{0} ポッドを調整した","","","{0} 校准了太空舱","{0} ha calibrato i pod","{0} a calibré les modules","{0} 포드를보정했습니다.","","{0} выполняет калибровку подов",""
        ));
      Rows.Add(new MissionLogDBRow("Potg","{0} got Play of the Game","{0} 「PLAY OF THE GAME」をゲットした","","","{0} 获得了游戏之星称号","{0} ha preso gusto giocare al Videogioco","{0} a obtenu le meilleur coup de la partie","{0} 최고의플레이를획득했습니다.","","{0} показывает лучший момент матча",""
        ));
      Rows.Add(new MissionLogDBRow("Outmaneuver","{0} outmaneuvered enemy pursuers","{0} は敵の追跡から逃れた","","","{0} 逃脱了敌人的追捕","{0} prevale in astuzia gli inseguitori nemici ","{0} a réussi à se débarrasser des poursuivants ennemis","{0} 적 추적자를 따돌렸습니다.","","{0} уходит от вражеских преследователей",""
        ));
      Rows.Add(new MissionLogDBRow("Meme","{0} became a meme","{0} はミームになった","","","{0} 被人玩成了梗","{0} è diventato un meme","{0} a atteint le statut de meme","{0} 유행어가 되었습니다.","","{0} становится мемом",""
        ));
      Rows.Add(new MissionLogDBRow("Download","{0} downloaded the internet","{0} はインターネットをダウンロードした","","","{0} 村里通了网","{0} ha scaricato da Internet","{0} a téléchargé internet","{0} 인터넷을 다운로드했습니다.","","{0} скачивает интернет",""
        ));
      Rows.Add(new MissionLogDBRow("Sudoku","{0} completed a Sudoku puzzle","{0} 数独パズルをクリアした","","","{0} 完成了数独难题","{0} ha completato un puzzle di Sudoku","{0} a terminé un sudoku","{0} 스도쿠퍼즐을 풀었습니다.","","{0} разгадывает судоку",""
        ));
      // Last row, at position 58, matching MVP as the final rowIds member; any row appended after
      // it needs a matching enum member and rowNames entry in the same place.
      Rows.Add(new MissionLogDBRow("MVP","{0} was MVP","{0} はMVPを受賞した","","","{0} 获得了MVP称号","{0} si era guadagnato lo status di Miglior Giocatore della Partita","{0} a obtenu le statut de meilleur joueur","{0} MVP였습니다.","","{0} оказывается самым ценным игроком",""
        ));

    }

    /// <summary>
    /// Name-based lookup that returns the row through the IGoogle2uRow interface; it finds the row
    /// in the same way as GetRow(string).
    /// </summary>
    public IGoogle2uRow GetGenRow(string in_RowString)
    {
      // Stays null when the lookup fails, so callers must check for null.
      IGoogle2uRow result = null;
      // Enum.Parse is case-sensitive here, so "quarrel" fails while "Quarrel" gives value 9 and
      // Rows[9]. ArgumentNullException and ArgumentOutOfRangeException both derive from
      // ArgumentException, so a null name, or a numeric string such as "100" that parses to a
      // position past the list, is caught and logged in the same way.
      try { result = Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)]; }
      catch (ArgumentException) { Debug.LogError(in_RowString + " is not a member of the rowIds enumeration."); }
      // Either the row at the parsed position or null after the error has been logged.
      return result;
    }
    /// <summary>
    /// Enum-based lookup through the interface; the enum value itself is the list position.
    /// </summary>
    public IGoogle2uRow GetGenRow(rowIds in_RowID)
    {
      IGoogle2uRow result = null;
      // The cast turns the enum into a position, so rowIds.MVP becomes 58 and fetches the last row
      // added in the constructor.
      try { result = Rows[(int)in_RowID]; }
      catch (KeyNotFoundException e) { Debug.LogError(in_RowID + " not found: " + e.Message); }
      return result;
    }

    /// <summary>
    /// Typed counterpart of GetGenRow(rowIds), returning the concrete row so its fields can be read
    /// without a cast.
    /// </summary>
    public MissionLogDBRow GetRow(rowIds in_RowID)
    {
      MissionLogDBRow result = null;
      // Same position mapping as GetGenRow: rowIds.StartEncounter is 0, the first row added.
      try { result = Rows[(int)in_RowID]; }
      catch (KeyNotFoundException e) { Debug.LogError(in_RowID + " not found: " + e.Message); }
      return result;
    }
    /// <summary>
    /// Typed name-based lookup; it parses the name into rowIds and indexes Rows with the result,
    /// logging and returning null on the same failures as GetGenRow(string).
    /// </summary>
    public MissionLogDBRow GetRow(string in_RowString)
    {
      MissionLogDBRow result = null;
      // A defined name such as "MVP" parses to 58 and returns the last row; an unknown name goes
      // to the catch below, and the method returns null.
      try { result = Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)]; }
      catch (ArgumentException) { Debug.LogError(in_RowString + " is not a member of the rowIds enumeration."); }
      return result;
    }
  }

  #region Row
  /// <summary>
  /// Marked Serializable so serializers such as Unity's can store the public string fields when a
  /// row is held in a serialized object.
  /// </summary>
  [Serializable]
  public class PromptsDBRow : IGoogle2uRow
  {
    /// <summary>
    /// Eleven language columns, stored in the order that the indexer and Length rely on: English is
    /// 0 and Manglish is 10.
    /// </summary>
    public string _English, _Japanese, _German, _Spanish, _Chinese, _Italian, _French, _Korean, _Portuguese, _Russian, _Manglish;

    /// <summary>
    /// Takes an ID plus one string per language column; the ID is accepted but not stored, so a row
    /// knows only its texts.
    /// </summary>
    public PromptsDBRow (string __ID, string __English, string __Japanese, string __German, string __Spanish, string __Chinese, string __Italian, string __French, string __Korean, string __Portuguese, string __Russian, string __Manglish)
    {
      // Each argument is trimmed before it is stored, so leading and trailing spaces, such as
      // those after some translations, are dropped; a null argument would throw here, because Trim
      // is called on it.
      _English = __English.Trim();_Japanese = __Japanese.Trim();_German = __German.Trim();_Spanish = __Spanish.Trim();_Chinese = __Chinese.Trim();_Italian = __Italian.Trim();_French = __French.Trim();_Korean = __Korean.Trim();_Portuguese = __Portuguese.Trim();_Russian = __Russian.Trim();_Manglish = __Manglish.Trim(); 

    }

    /// <summary>
    /// Fixed at 11, the number of language fields, which is the valid index range 0 to 10 for the
    /// indexer.
    /// </summary>
    public int Length
    {
      get { return 11; }
    }

    /// <summary>
    /// Read-only positional access that delegates to GetStringDataByIndex, so row[6] gives the
    /// French text.
    /// </summary>
    public string this[int i]
    {
      get { return GetStringDataByIndex(i); }
    }

    /// <summary>
    /// Maps a column position to its field in declaration order; any index outside 0 to 10 hits no
    /// case and returns an empty string rather than throwing.
    /// </summary>
    public string GetStringDataByIndex(int index)
    {
      // Default result for an index that matches no case.
      string result = string.Empty;
      // The case numbers must follow the field order in the declaration and the Length count;
      // adding a column means updating all three together.
      switch (index) {
        case 0: result = _English.ToString(); break;case 1: result = _Japanese.ToString(); break;case 2: result = _German.ToString(); break;case 3: result = _Spanish.ToString(); break;case 4: result = _Chinese.ToString(); break;case 5: result = _Italian.ToString(); break;case 6: result = _French.ToString(); break;case 7: result = _Korean.ToString(); break;case 8: result = _Portuguese.ToString(); break;case 9: result = _Russian.ToString(); break;case 10: result = _Manglish.ToString(); break;
      }
      return result;
    }
  
    /// <summary>
    /// Looks a column up by its exact name, for example "Korean"; matching is case-sensitive, and
    /// an unknown name such as "korean" returns an empty string.
    /// </summary>
    public string GetStringData(string colID)
    {
      string result = string.Empty;
      // The column names used here are the field names without their leading underscore, and they
      // match the labels that ToString prints.
      switch (colID) {
        case "English": result = _English.ToString(); break;case "Japanese": result = _Japanese.ToString(); break;case "German": result = _German.ToString(); break;case "Spanish": result = _Spanish.ToString(); break;case "Chinese": result = _Chinese.ToString(); break;case "Italian": result = _Italian.ToString(); break;case "French": result = _French.ToString(); break;case "Korean": result = _Korean.ToString(); break;case "Portuguese": result = _Portuguese.ToString(); break;case "Russian": result = _Russian.ToString(); break;case "Manglish": result = _Manglish.ToString(); break;
      }
      return result;
    }
  
    /// <summary>
    /// Builds a readable dump of every column, mainly useful for logging a row.
    /// </summary>
    public override string ToString()
    {
      // Produces text of the form "{English : ...} {Japanese : ...} " through "{Manglish : ...} ",
      // with each label followed by the trimmed value and a trailing space after every pair,
      // including the last; empty columns show as "{German : } ".
      return string.Empty    
      + "{English : "    + _English.ToString() + "} "    
      + "{Japanese : "    + _Japanese.ToString() + "} "    
      + "{German : "    + _German.ToString() + "} "    
      + "{Spanish : "    + _Spanish.ToString() + "} "    
      + "{Chinese : "    + _Chinese.ToString() + "} "    
      + "{Italian : "    + _Italian.ToString() + "} "    
      + "{French : "    + _French.ToString() + "} "    
      + "{Korean : "    + _Korean.ToString() + "} "    
      + "{Portuguese : "    + _Portuguese.ToString() + "} "    
      + "{Russian : "    + _Russian.ToString() + "} "    
      + "{Manglish : "    + _Manglish.ToString() + "} ";
    }
  }
  #endregion
}
