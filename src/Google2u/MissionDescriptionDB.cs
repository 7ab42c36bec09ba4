/*
 * Keeps an in-memory table of mission descriptions and lets callers fetch a row by enum value or
 * by member name. MissionDescriptionDB exists as a single instance that is built lazily; its
 * private constructor adds one row per mission to Rows, each with an ID and eleven language
 * strings. Rows are added in the same order as the rowIds values and the rowNames entries, so
 * casting an enum value to int gives its list index. The lookup methods turn an enum value, or a
 * string parsed into one, into that index and return the row; for a string that names no enum
 * member they log an error and return null. MissionLogDBRow, also declared here, holds eleven
 * trimmed language strings and reads them back by column name, by position, or as one formatted
 * string.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Google2u
{
	/// <summary>
	/// Sealed, and its only constructor is private, so the nested holder class creates the one
	/// instance and every caller shares it through Instance.
	/// </summary>
	public sealed class MissionDescriptionDB : IGoogle2uDB
	{
		/// <summary>
		/// Each value is a list index into Rows and an array index into rowNames, so adding,
		/// removing or reordering a member means changing all three in the same place. The string
		/// lookups parse against these member names, so renaming a member changes which strings
		/// callers can pass.
		/// </summary>
		public enum rowIds {
			/// <summary>
			/// Index 0 is the first row added in the constructor, whose ID is "StarTrack".
			/// </summary>
			StarTrack = 0,
			MadMaximus = 1,
			ANewRope = 2,
			MetalGiant = 3,
			PacificGrim = 4,
			Preydator = 5,
			StarshipPoopers = 6,
			ReturnOfThePuff = 7,
			BackToThePast = 8,
			Matrices = 9,
			Metropolice = 10,
			PlanetOfTheRobots = 11,
			Termination = 12,
			MajorityReport = 13,
			TheThang = 14,
			IndependenceWeek = 15,
			TheSixthElement = 16,
			SwordWalker = 17,
			PlanetTrip = 18,
			TheDayThePuffStoodStill = 19,
			/// <summary>
			/// From AnAbyss (20) through RaidOnEndoor (35), the constructor supplies empty strings
			/// for every language, so any text lookup on these rows yields empty text.
			/// </summary>
			AnAbyss = 20,
			PitchBlack = 21,
			FireFlies = 22,
			PuffInTheShell = 23,
			Avatar = 24,
			WarOfTheUrrls = 25,
			Akira = 26,
			District8 = 27,
			TotalRecall = 28,
			TheyLive = 29,
			CloseEncounters = 30,
			GalaxyQuest = 31,
			ExtraTerrestrial = 32,
			Aliens = 33,
			Flash = 34,
			/// <summary>
			/// Last value is 35, so there are 36 members, matching the 36 rowNames entries and the
			/// 36 Rows.Add calls.
			/// </summary>
			RaidOnEndoor = 35,
		}

		/// <summary>
		/// Same order as rowIds, so rowNames[(int)rowIds.Matrices] is "Matrices". The lookup
		/// methods below map names through Enum.Parse rather than through this array.
		/// </summary>
		public string[] rowNames = new string[]{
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
			"RaidOnEndoor",};

		/// <summary>
		/// Filled only by the constructor, with one row per rowIds value at the matching index. The
		/// list is public and mutable, so any code that inserts, removes or reorders entries breaks
		/// the enum-to-index mapping that every lookup relies on.
		/// </summary>
		public List<MissionDescriptionDBRow> Rows = new List<MissionDescriptionDBRow>();

		/// <summary>
		/// Holds the lazily created singleton, so the instance is not built until something first
		/// reads Instance.
		/// </summary>
		private class NestedMissionDescriptionDB
		{
			/// <summary>
			/// Because of this explicit static constructor, the type is not marked beforefieldinit.
			/// The runtime therefore initialises the instance field only when a member of this
			/// class is first used, which happens on the first read of Instance.
			/// </summary>
			static NestedMissionDescriptionDB () {}
			/// <summary>
			/// The runtime runs a type initializer only once, even when several threads touch the
			/// type at the same moment, so this expression creates exactly one
			/// MissionDescriptionDB.
			/// </summary>
			internal static readonly MissionDescriptionDB instance = new MissionDescriptionDB();
		}
		
		/// <summary>
		/// Single access point for the table. The first read runs the constructor and fills all 36
		/// rows, and later reads return that same object.
		/// </summary>
		public static MissionDescriptionDB Instance
		{
			get {return NestedMissionDescriptionDB.instance;}
		}

		/// <summary>
		/// Each call passes the ID followed by eleven language strings in the order marked by the
		/// trailing comments. That order has to match the constructor parameters of the row type,
		/// or text lands under the wrong language.
		/// </summary>
		private MissionDescriptionDB ()
		{
			// In the Japanese text, "\\n" is an escaped backslash followed by n. The stored string
			// therefore holds those two characters rather than a line break.
			Rows.Add ( new MissionDescriptionDBRow( 
				"StarTrack", //ID
                "Boldly scout where no Puff has scouted before in search for supplies.", //English
                "まだパフが偵察したことのないエリアを大胆に偵察し、補\\n給品を探そう。", //Japanese
                "", //German
                "", //Spanish
                "为搜寻补给，英勇地前往泡泡从未涉足之地进行侦查。", //Chinese
                "Esplora coraggiosamente le aree in cui i Puff non hanno mai scrutato e cerca delle provviste.", //Italian
                "Empêchez un groupe de pillards de s'emparer d'une cargaison de carburant. Oh, quelle belle journée !", //French
                "퍼프가 보급품을 수색한 적이 없는 곳을 용감하게 수색하세요.", //Korean
                "", //Portuguese
                "Смелая вылазка за припасами туда, куда не ступала нога еще ни одного пшика.", //Russian
                "Balik and face your family. Bila nak kahwin?" //Manglish
            	)); 

			// The ID string matches the enum name at the same position; here "MadMaximus" is index
			// 1 in rowIds, rowNames and Rows.
			Rows.Add ( new MissionDescriptionDBRow( 
				"MadMaximus", //ID
                "Protect a shipment of ship fuel from Scavengers. Oh, what a lovely day!", //English
                "船の燃料の輸送をスカベンジャーから守ろう。ああ、なん\\nていい日だろう！", //Japanese
                "", //German
                "", //Spanish
                "保护运载的飞船燃料免受拾荒者袭击。噢，真是美好的一天！", //Chinese
                "Proteggiamo il trasporto di carburante di una nave dagli Scavengers. Oh, che bella giornata!", //Italian
                "Aidez un père dans le besoin en sauvant son vaisseau de commerce. Vous êtes son seul espoir.", //French
                "약탈꾼으로부터 함선 연료를 보호하세요. 정말 좋은 날이네요!", //Korean
                "", //Portuguese
                "Защити поставку топлива от стервятников. Какой чудесный день!", //Russian
                "Explore and harvest affordable vegetables for the people!" //Manglish
            	)); 

			// Index 2. GetRow(rowIds.ANewRope) and GetRow("ANewRope") both return this entry.
			Rows.Add ( new MissionDescriptionDBRow( 
				"ANewRope", //ID
                "Help a father stop his trade ship from falling apart. You're their only hope.", //English
                "父親の商用船がばらばらにされるのを見過ごすな。父\\nとともに阻止しよう。君だけが彼らの最後の望みだ。", //Japanese
                "", //German
                "", //Spanish
                "帮助一位父亲避免他的商船解体。你是他们唯一的希望。", //Chinese
                "La nave commerciale di un padre sta per rovinarsi a pezzi. Ferma la sua caduta col tuo aiuto. Solo tu sei la loro ultima speranza.", //Italian
                "Un robot gigantesque fait des ravages dans un système à proximité. Envoyez des secours. Et des câlins.", //French
                "아버지의 교역선이 추락하는 것을 막아주세요. 당신은 유일한 희망입니다.", //Korean
                "", //Portuguese
                "Помоги отцу сберечь свой торговый корабль. Ты его единственная надежда.", //Russian
                "Bargain with the Auntie to get better price on a fish!" //Manglish
            	)); 

			Rows.Add ( new MissionDescriptionDBRow( 
				"MetalGiant", //ID
                "A massive robot is on the rampage in a system nearby. Send help. And hugs.", //English
                "巨大ロボットが近くのシステムで大暴れしている。支援\\nしよう。そしてハグを送ろう。", //Japanese
                "", //German
                "", //Spanish
                "附近系统中有大量机器人暴乱。为他们提供帮助，战斗吧。", //Chinese
                "Un enorme robot infuria su un sistema vicino. Inviamo il nostro aiuto. E rafforziamoli con un abbraccio. ", //Italian
                "Sur une planète mourante, des Poums demandent à ce que l'apocalypse soit annulée.", //French
                "거대한 로봇이 근처 성계에서 난동을 부리고 있습니다. 지원군을 파견하세요.", //Korean
                "", //Portuguese
                "Огромный робот неистовствует в соседней системе. Отправь помощь. И наилучшие пожелания.", //Russian
                "Get lost in a crowd and order the weirdest street food." //Manglish
            	)); 

			Rows.Add ( new MissionDescriptionDBRow( 
				"PacificGrim", //ID
                "Puffs on a dying planet call for a cancellation of the apocalypse.", //English
                "死にかけた惑星のパフがこの世の終わりを回避しようとし\\nている。", //Japanese
                "", //German
                "", //Spanish
                "垂死星球上的泡泡们呼求末日的终止。", //Chinese
                "I Puff di un pianeta morente stanno cercando di evitare la fine del mondo.", //Italian
                "Une créature traque sans relâche de pauvres animaux. Tous à l'hélico !", //French
                "죽어가는 행성의 퍼프들이 종말의 취소를 염원하고 있습니다.", //Korean
                "", //Portuguese
                "Пшики на умирающей планете требуют отмены апокалипсиса.", //Russian
                "Survive rush hour! Else just stay back and pretend OT." //Manglish
            	)); 

			Rows.Add ( new MissionDescriptionDBRow( 
				"Preydator", //ID
                "A creature is preying on unsuspecting animals. Time to get to the choppa!", //English
                "とある生物が何も知らない動物たちを血祭りにあげている。\\nやつを始末しろ！", //Japanese
                "", //German
                "", //Spanish
                "一个身影正在猎捕浑然无觉的动物们。快上直升机去！", //Chinese
                "Una creatura sta predando degli animali ignari. Vai sull'elicottero!", //Italian
                "L'équipage d'un vaisseau a mangé des burritos avariés. Ils ont fait appel à une équipe de nettoyage.", //French
                "한 생물이 순진한 동물들을 먹이로 삼고 있습니다. 칼을 잡을 시간입니다!", //Korean
                "", //Portuguese
                "Существо охотится на ничего не подозревающих животных. Пора пострелять!", //Russian
                "The hard part is making sure the ahneh gets your order right." //Manglish
            	)); 

			Rows.Add ( new MissionDescriptionDBRow( 
				"StarshipPoopers", //ID
                "A ship of troopers had bad burritos for lunch. They called for a clean up crew.", //English
                "部隊の船でランチに出たブリトーで船員が食あたりを\\n起こした。清掃を手伝うクルーの出番だ。", //Japanese
                "", //German
                "", //Spanish
                "一整支战船上的士兵，中午吃了坏掉的玉米煎饼。他们需要一支清洁团队。", //Chinese
                "Dei filibustieri su una nave addentano dei burritos avariati a pranzo. Invocano l'aiuto del tuo equipaggio per depurarsi. ", //Italian
                "Un Poum puissant exige un duel. Ne sous-estimez pas son côté obscur de la force.", //French
                "기병선원들은 상한 부리또를 먹었습니다. 그들이 청소부를 불렀습니다.", //Korean
                "", //Portuguese
                "Десантникам достались несвежие буррито на обед. Их корабль призывает на помощь команду уборщиков.", //Russian
                "Train broke down again, but technically you're still on the way." //Manglish
            	)); 

			Rows.Add ( new MissionDescriptionDBRow( 
				"ReturnOfThePuff", //ID
                "A powerful Puff calls for a duel. Do not underestimate her dark forceful powers.", //English
                "パワフルなパフが決闘を求めている。彼女の強烈な暗黒\\nのパワーを見くびるな。", //Japanese
                "", //German
                "", //Spanish
                "强大的泡泡之王要求单挑。可别小看她的黑暗力量。", //Chinese
                "Un Puff vigoroso  è intrepido di combattere un duello. Non sottovalutare il potere della sua intensa oscurità.", //Italian
                "On a trouvé un individu qui se dit venir du passé et possède une machine à remonter dans le temps. Arrêtez tous ces paradoxes !", //French
                "강력한 퍼프가 대결을 요청합니다. 그녀의 어둡고 강력한 힘을 무시하지 마세요.", //Korean
                "", //Portuguese
                "Могучая пшичка бросает тебе вызов. Не недооценивай ее темные силы.", //Russian
                "Pray to the parking gods for a free parking space!" //Manglish
            	)); 

			Rows.Add ( new MissionDescriptionDBRow( 
				"BackToThePast", //ID
                "Somebody claiming to be from the past has a time machine. Stop the paradoxes!", //English
                "過去から来たという者がタイムマシンを持っている。この\\n矛盾を解消しよう！", //Japanese
                "", //German
                "", //Spanish
                "某个自称来自过去的人拥有时光机器。你能战胜他吗?", //Chinese
                "Una persona che viene dal passato ha una macchina del tempo. Risolviamo questo paradosso!", //Italian
                "Un scientifique tente désespérément de résoudre une équation qui permettrait de créer une nouvelle réalité virtuelle.", //French
                "과거에서 왔다고 주장하는 누군가가 타임 머신을 가지고 있습니다. 시간의 역설을 막으세요!", //Korean
                "", //Portuguese
                "Кто-то заявился из прошлого на машине времени. Останови парадоксы!", //Russian
                "Ask for the free wifi password. You might have to order something." //Manglish
            	)); 

			Rows.Add ( new MissionDescriptionDBRow( 
				"Matrices", //ID
                "A scientist is having a hard time solving a math equation that could create a new virtual reality.", //English
                "科学者が新たな仮想現実を作るための方程式を解くのに悩ん\\nでいる。", //Japanese
                "", //German
                "", //Spanish
                "一个科学家正为解决一个能够创造全新虚拟现实的数学方程式而困苦不堪。", //Chinese
                "Sono turbato dagli scienziati che stanno per risolvere le equazioni per creare una nuova realtà virtuale.", //Italian
                "Devenez les médiateurs entre des galaxies et faites cesser les conflits.", //French
                "한 과학자가 새 가상현실을 만들 수 있는 수학 공식을 열심히 풀고 있습니다.", //Korean
                "", //Portuguese
                "Ученый бьется над непростым уравнением, которое позволит создать новую виртуальную реальность.", //Russian
                "Meet up with friends. Find out which one sells insurance." //Manglish
            	)); 

			// Index 10. This is the row used in the worked example in GetGenRow below.
			Rows.Add ( new MissionDescriptionDBRow( 
				"Metropolice", //ID
                "Become the mediators between galaxies and stop them from fighting.", //English
                "他の次元からの生物による侵略を止めさせよう。", //Japanese
                "", //German
                "", //Spanish
                "成为星系间的调停者，避免它们开战。", //Chinese
                "Diventa un mediatore interstellare ed evita loro di andare in guerra.", //Italian
                "Sur une planète mourante, des Poums demandent à ce que l'apocalypse soit annulée.", //French
                "은하계 간의 중재자가 되어 싸움을 막으세요.", //Korean
                "", //Portuguese
                "Стань посредником между галактиками и останови войну между ними.", //Russian
                "Where's the line?" //Manglish
            	)); 

			// This Italian string also holds a literal backslash-n pair with a space on each side.
			// Trimming only affects the ends of the string, so those characters stay in the text.
			Rows.Add ( new MissionDescriptionDBRow( 
				"PlanetOfTheRobots", //ID
                "Robots see, robots do. Robots took over a civilian world. Stop them!", //English
                "ロボットは人間のまねをする。ロボットが一般市民の世界\\nを制圧した。奴らを止めよう！", //Japanese
                "", //German
                "", //Spanish
                "机器人在看也在做，机器人占领了平民的星球。快阻止它们！", //Chinese
                "I robot imitano gli umani. Il robot sta sopprimendo il mondo \\n della gente comune. Dobbiamo fermarli!", //Italian
                "Les robots voient, les robots font. Les robots ont envahi un monde civil. Arrêtez-les !", //French
                "로봇은 보는 대로 배우고 문명 세계를 점령했습니다. 그들을 저지하세요! ", //Korean
                "", //Portuguese
                "Роботы видят — роботы делают. Роботы захватили мир людей. Остановите их!", //Russian
                "*HONK* *HONK* *HOOOOONK*" //Manglish
            	)); 

			Rows.Add ( new MissionDescriptionDBRow( 
				"Termination", //ID
                "Sarah the Bounty Hunter tells you to go with her if you want to live.", //English
                "賞金首稼ぎのサラが死にたくなければついて来いと言っ\\nている。", //Japanese
                "", //German
                "", //Spanish
                "赏金猎人莎拉告诉你，要想活命的话就跟着她。", //Chinese
                "La cacciatrice di taglie Sarah ti dice di seguirla se ci tieni a vivere.", //Italian
                "Sarah, la chasseuse de primes, vous dit de la suivre si vous voulez vivre.", //French
                "현상금 사냥꾼 사라는 살고 싶다면 자신과 함께하라고 말합니다.", //Korean
                "", //Portuguese
                "Охотница за наживой Сара велит вам идти с ней, если вы хотите выжить.", //Russian
                "You either love it or hate it." //Manglish
            	)); 

			Rows.Add ( new MissionDescriptionDBRow( 
				"MajorityReport", //ID
                "Gather a report on the potential of science on miracles.", //English
                "奇跡を起こす科学の可能性についてレポートをまとめよう。", //Japanese
                "", //German
                "", //Spanish
                "收集一份关于奇迹中存在科学的可能性的报告。", //Chinese
                "Raccogli una relazione sulle possibilità della scienza nei miracoli.", //Italian
                "Préparez un rapport sur le potentiel de la science sur les miracles.", //French
                "기적에 관한 과학적 가능성에 대한 보고서를 수집하세요.", //Korean
                "", //Portuguese
                "Соберите отчеты о потенциале науки о чудесах.", //Russian
                "You've started a diet plan... next month." //Manglish
            	)); 

			Rows.Add ( new MissionDescriptionDBRow( 
				"TheThang", //ID
                "Someone on this planet ain't what he appears to be. Smoke him out!", //English
                "この惑星に誰かになりすましている者がいる。彼を探し出せ！", //Japanese
                "", //German
                "", //Spanish
                "这个星球上，有人其实身披伪装。快把他逼出来！", //Chinese
                "C'è una persona che sta cammufando qualcuno su questo pianeta. Trovalo!", //Italian
                "Quelqu'un sur cette planète n'est pas celui qu'il prétend être. Démasquez-le !", //French
                "이 행성의 누군가는 보이는 것과 다릅니다. 그자를 나오게 만드세요!", //Korean
                "", //Portuguese
                "Кто-то на этой планете не то, чем кажется. Выкурите его!", //Russian
                "Can one truly get kurang ais? Investigate and find out!" //Manglish
            	)); 

			Rows.Add ( new MissionDescriptionDBRow( 
				"IndependenceWeek", //ID
                "Experience a close encounter on this week-long space trip of independence!", //English
                "独立をめぐる1週間もの宇宙の旅で未知との遭遇を体験しよう。", //Japanese
                "", //German
                "", //Spanish
                "亲身体验为期一周的太空独立旅行！", //Chinese
                "Prova l'esperienza di viaggio di una settimana indipendente dallo spazio per te!", //Italian
                "Faites une rencontre du troisième type au cours de ce voyage pour l'indépendance d'une semaine dans l'espace !", //French
                "일주일간의 독립된 우주 여행에서 외계인과의 조우를 체험하세요!", //Korean
                "", //Portuguese
                "На независимом космическом путешествии длиной в неделю вас ждет близкое столкновение!", //Russian
                "Not sure if worth it, but everyone is doing it." //Manglish
            	)); 

			Rows.Add ( new MissionDescriptionDBRow( 
				"TheSixthElement", //ID
                "Meet a supreme being and protect him from other supreme beings.", //English
                "高度な存在に出会い、彼を他の高度な存在から守ろう。", //Japanese
                "", //German
                "", //Spanish
                "结识一个超级生物，并保护他免遭其他超级生物的伤害。", //Chinese
                "Incontra un essere supremo e proteggilo dagli altri esseri supremi.", //Italian
                "Rencontrez un être suprême et protégez-le des autres êtres suprêmes.", //French
                "우월한 자를 만나고 다른 우월한 자들로부터 보호하세요.", //Korean
                "", //Portuguese
                "Встретьте высшую сущность и защитите ее от других высших сущностей.", //Russian
                "How to play again ar?" //Manglish
            	)); 

			Rows.Add ( new MissionDescriptionDBRow( 
				"SwordWalker", //ID
                "A mad Puff has fallen in love with his inanimate sword. Wake him up from his dream.", //English
                "狂ったパフが無生物の刀に恋してしまった。彼を夢から覚まさせよう。", //Japanese
                "", //German
                "", //Spanish
                "一个疯狂的泡泡爱上了自己那冷冰冰的剑。让他清醒过来。", //Chinese
                "Un Puff folle si innamorò di una spada inanimata. Lascia che si svegli dal suo sogno.", //Italian
                "Un Poum fou est tombé amoureux de son épée. Sortez-le de sa rêverie.", //French
                "미친 퍼프가 그의 검과 사랑에 빠졌습니다. 꿈에서 깨어나게 만드세요.", //Korean
                "", //Portuguese
                "Безумный Пшик влюбился в свой неодушевленный меч. Развейте его мечту.", //Russian
                "Pro Tip: Don't get married." //Manglish
            	)); 

			Rows.Add ( new MissionDescriptionDBRow( 
				"PlanetTrip", //ID
                "The artificial intelligence of a derelict war ship has gone insane. Disable it!", //English
                "廃棄された戦艦の人工知能が狂ってしまった。無効化しよう！", //Japanese
                "", //German
                "", //Spanish
                "一艘无主战船上的人工智能发疯了。关掉它！", //Chinese
                "L'intelligenza artificiale su una nave da guerra sconosciuta impazzì. Disabilitiamolo!", //Italian
                "L'intelligence artificielle d'un navire de guerre délabré est devenue folle. Désactivez-la !", //French
                "버려진 함선의 인공지능이 제어를 할 수 없게 되었습니다. 무력화시키세요!", //Korean
                "", //Portuguese
                "Искусственный интеллект заброшенного военного корабля сошел с ума. Отключите его!", //Russian
                "Aiyo haze again!? Better stay indoors for awhile" //Manglish
            	)); 

			// Index 19, the last row with any non-empty text.
			Rows.Add ( new MissionDescriptionDBRow( 
				"TheDayThePuffStoodStill", //ID
                "Try to reason with an extra-dimensional race out of invading.", //English
                "銀河間の仲裁人となり戦いを止めさせよう。", //Japanese
                "", //German
                "", //Spanish
                "尝试劝说一个超维度种族放弃入侵的企图。", //Chinese
                "Cerca di persuadere una razza ultra-dimensionale ad abbandonare l'invasione.", //Italian
                "Essayez de dissuader une race extradimensionnelle d'envahir.", //French
                "이차원 종족이 침입하지 않도록 논리적으로 설득해보세요.", //Korean
                "", //Portuguese
                "Попытайтесь уговорить расу из другого измерения не вторгаться в ваше.", //Russian
                "Go on a quest to find the ultimate level of spiciness!" //Manglish
            	)); 

			// Index 20, the first of sixteen rows whose arguments are all empty strings. Looking
			// up any language on these rows gives empty text.
			Rows.Add ( new MissionDescriptionDBRow( 
				"AnAbyss", //ID
                "", //English
                "", //Japanese
                "", //German
                "", //Spanish
                "", //Chinese
                "", //Italian
                "", //French
                "", //Korean
                "", //Portuguese
                "", //Russian
                "" //Manglish
            	)); 

			Rows.Add ( new MissionDescriptionDBRow( 
				"PitchBlack", //ID
                "", //English
                "", //Japanese
                "", //German
                "", //Spanish
                "", //Chinese
                "", //Italian
                "", //French
                "", //Korean
                "", //Portuguese
                "", //Russian
                "" //Manglish
            	)); 

			Rows.Add ( new MissionDescriptionDBRow( 
				"FireFlies", //ID
                "", //English
                "", //Japanese
                "", //German
                "", //Spanish
                "", //Chinese
                "", //Italian
                "", //French
                "", //Korean
                "", //Portuguese
                "", //Russian
                "" //Manglish
            	)); 

			Rows.Add ( new MissionDescriptionDBRow( 
				"PuffInTheShell", //ID
                "", //English
                "", //Japanese
                "", //German
                "", //Spanish
                "", //Chinese
                "", //Italian
                "", //French
                "", //Korean
                "", //Portuguese
                "", //Russian
                "" //Manglish
            	)); 

			Rows.Add ( new MissionDescriptionDBRow( 
				"Avatar", //ID
                "", //English
                "", //Japanese
                "", //German
                "", //Spanish
                "", //Chinese
                "", //Italian
                "", //French
                "", //Korean
                "", //Portuguese
                "", //Russian
                "" //Manglish
            	)); 

			Rows.Add ( new MissionDescriptionDBRow( 
				"WarOfTheUrrls", //ID
                "", //English
                "", //Japanese
                "", //German
                "", //Spanish
                "", //Chinese
                "", //Italian
                "", //French
                "", //Korean
                "", //Portuguese
                "", //Russian
                "" //Manglish
            	)); 

			Rows.Add ( new MissionDescriptionDBRow( 
				"Akira", //ID
                "", //English
                "", //Japanese
                "", //German
                "", //Spanish
                "", //Chinese
                "", //Italian
                "", //French
                "", //Korean
                "", //Portuguese
                "", //Russian
                "" //Manglish
            	)); 

			Rows.Add ( new MissionDescriptionDBRow( 
				"District8", //ID
                "", //English
                "", //Japanese
                "", //German
                "", //Spanish
                "", //Chinese
                "", //Italian
                "", //French
                "", //Korean
                "", //Portuguese
                "", //Russian
                "" //Manglish
            	)); 

			Rows.Add ( new MissionDescriptionDBRow( 
				"TotalRecall", //ID
                "", //English
                "", //Japanese
                "", //German
                "", //Spanish
                "", //Chinese
                "", //Italian
                "", //French
                "", //Korean
                "", //Portuguese
                "", //Russian
                "" //Manglish
            	)); 

			Rows.Add ( new MissionDescriptionDBRow( 
				"TheyLive", //ID
                "", //English
                "", //Japanese
                "", //German
                "", //Spanish
                "", //Chinese
                "", //Italian
                "", //French
                "", //Korean
                "", //Portuguese
                "", //Russian
                "" //Manglish
            	)); 

			Rows.Add ( new MissionDescriptionDBRow( 
				"CloseEncounters", //ID
                "", //English
                "", //Japanese
                "", //German
                "", //Spanish
                "", //Chinese
                "", //Italian
                "", //French
                "", //Korean
                "", //Portuguese
                "", //Russian
                "" //Manglish
            	)); 

			Rows.Add ( new MissionDescriptionDBRow( 
				"GalaxyQuest", //ID
                "", //English
                "", //Japanese
                "", //German
                "", //Spanish
                "", //Chinese
                "", //Italian
                "", //French
                "", //Korean
                "", //Portuguese
                "", //Russian
                "" //Manglish
            	)); 

			Rows.Add ( new MissionDescriptionDBRow( 
				"ExtraTerrestrial", //ID
                "", //English
                "", //Japanese
                "", //German
                "", //Spanish
                "", //Chinese
                "", //Italian
                "", //French
                "", //Korean
                "", //Portuguese
                "", //Russian
                "" //Manglish
            	)); 

			Rows.Add ( new MissionDescriptionDBRow( 
				"Aliens", //ID
                "", //English
                "", //Japanese
                "", //German
                "", //Spanish
                "", //Chinese
                "", //Italian
                "", //French
                "", //Korean
                "", //Portuguese
                "", //Russian
                "" //Manglish
            	)); 

			Rows.Add ( new MissionDescriptionDBRow( 
				"Flash", //ID
                "", //English
                "", //Japanese
                "", //German
                "", //Spanish
                "", //Chinese
                "", //Italian
                "", //French
                "", //Korean
                "", //Portuguese
                "", //Russian
                "" //Manglish
            	)); 

			// Index 35, the last entry. A new mission is appended after it, together with enum
			// value 36 and a new rowNames entry, so that all three stay aligned.
			Rows.Add ( new MissionDescriptionDBRow( 
				"RaidOnEndoor", //ID
                "", //English
                "", //Japanese
                "", //German
                "", //Spanish
                "", //Chinese
                "", //Italian
                "", //French
                "", //Korean
                "", //Portuguese
                "", //Russian
                "" //Manglish
            	)); 
		}
		
		
		// Utility to get a row of the generic IGoogle2u from an enum
		public IGoogle2uRow GetGenRow (MissionDescriptionDB.rowIds in_RowID)
		{
			// Starts as null, so the caller gets null whenever the assignment below does not
			// complete and the catch branch runs instead.
			IGoogle2uRow row = null;
			try
			{
				// The enum value is used directly as the list index. For example,
				// rowIds.Metropolice casts to 10, which selects the eleventh row added by the
				// constructor, the one with ID "Metropolice".
				row = Rows [(int)in_RowID]; 
			} catch ( KeyNotFoundException knf ) 
			{
				// Debug.LogError writes to the Unity console. Concatenating the enum value puts
				// its member name in the message, such as "Flash not found: " followed by the
				// exception text.
				Debug.LogError(in_RowID + " not found: " + knf.Message);
			}
			
			// Returns the row stored in Rows itself, so changes made to it are seen by every later
			// lookup.
			return row;
		}
		
		// Utility to get a row of the generic IGoogle2u from a string of the rowId enum
		public IGoogle2uRow GetGenRow (string in_RowString)
		{
			// Stays null when the name cannot be parsed, which is what callers receive after the
			// error is logged.
			IGoogle2uRow row = null;
			try
			{
				// Enum.Parse without the ignoreCase flag is case-sensitive. "StarTrack" gives 0,
				// but "startrack" throws ArgumentException. A numeric string such as "5" also
				// parses and resolves to the Preydator row. A null argument throws
				// ArgumentNullException, which derives from ArgumentException, so it reaches the
				// same catch.
				row = Rows [(int)Enum.Parse(typeof(rowIds), in_RowString)]; 
			} catch (ArgumentException)
			{
				// Logs the string exactly as passed, so an empty or misspelled name shows up as it
				// was given, and the method then returns null.
				Debug.LogError(in_RowString + " is not a member of the rowIds enumeration."); 
			} 
			
			// Callers must handle null here, because any unparseable name leads to this return
			// with the initial value.
			return row;
		}
		
		// Utility to get a row of the generic MissionDescriptionDBRow from an enum
		public MissionDescriptionDBRow GetRow(MissionDescriptionDB.rowIds in_RowID)
		{
			// Same lookup as the enum overload of GetGenRow, but typed as the concrete row class,
			// so callers can read its fields without a cast.
			MissionDescriptionDBRow row = null;
			try
			{
				// Reads the same list entry as GetGenRow for the same value, so both methods
				// return the same object.
				row = Rows [(int)in_RowID]; 
			} catch ( KeyNotFoundException knf ) 
			{
				// Message format matches GetGenRow's, with the enum member name followed by the
				// exception text.
				Debug.LogError(in_RowID + " not found: " + knf.Message);
			}
			
			// Null only if the catch branch ran; otherwise this is the stored row for the enum
			// value.
			return row;
		}
		
		// Utility to get a row of the generic MissionDescriptionDBRow from a string of the rowId enum
		public MissionDescriptionDBRow GetRow(string in_RowString)
		{
			// Initial null is what the caller receives when the name fails to parse.
			MissionDescriptionDBRow row = null;
			try
			{
				// Parsing follows the same rules as the string overload of GetGenRow: names are
				// case-sensitive, numeric strings are accepted, and null or unknown names throw
				// ArgumentException or a type derived from it.
				row = Rows [(int)Enum.Parse(typeof(rowIds), in_RowString)]; 
			} catch (ArgumentException)
			{
				// After logging, control falls through to return the null set above.
				Debug.LogError(in_RowString + " is not a member of the rowIds enumeration."); 
			} 
			
			// Returns either the stored row or null, and never a new object.
			return row;
		}

	}

	/// <summary>
	/// Marks the class serializable, so serializers that honour this attribute, including Unity's,
	/// can store its public string fields.
	/// </summary>
	[System.SerializableAttribute()]
	public class MissionLogDBRow : IGoogle2uRow
	{
		/// <summary>
		/// The eleven fields follow the same order as the constructor parameters and as positions 0
		/// to 10 of GetStringDataByIndex; English is position 0.
		/// </summary>
		public String _English;
		public String _Japanese;
		public String _German;
		public String _Spanish;
		public String _Chinese;
		public String _Italian;
		public String _French;
		public String _Korean;
		public String _Portuguese;
		public String _Russian;
		/// <summary>
		/// Position 10, the last valid index for the indexer.
		/// </summary>
		public String _Manglish;

		/// <summary>
		/// Fixed at 11, the number of language fields. Loops of the form for i &lt; Length visit
		/// every language through the indexer.
		/// </summary>
		public Int32 Length
		{
			// A constant rather than a count, so adding a language field means updating this value
			// and both switch statements by hand.
			get { return 11; }
		}
		
		/// <summary>
		/// Read-only and delegates to GetStringDataByIndex, so an index outside 0 to 10 returns
		/// String.Empty rather than throwing.
		/// </summary>
		public String this[Int32 i]
		{
			get { return GetStringDataByIndex( i ); }
		}
	
		#region Constructor Method
		/// <summary>
		/// Every language argument must be non-null, because Trim is called on each one and would
		/// throw NullReferenceException on null. An empty string stays empty after trimming.
		/// </summary>
		public MissionLogDBRow(
			String __ID, 
			String __English, 
			String __Japanese, 
			String __German, 
			String __Spanish, 
			String __Chinese, 
			String __Italian, 
			String __French, 
			String __Korean, 
			String __Portuguese, 
			String __Russian, 
			String __Manglish			)
        {
			// Trim removes whitespace only at the ends of the string. Spaces and escaped sequences
			// inside the text are kept.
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
			// After this point every field is non-null, since Trim never returns null. That holds
			// until a caller assigns null to a public field.
			_Manglish = __Manglish.Trim();
		}
		#endregion
	
		#region Helper Methods
		/// <summary>
		/// Matches colID against the exact language names, including case. "French" finds the
		/// French text, but "french", an unknown name or null falls through every case and returns
		/// String.Empty.
		/// </summary>
		public String GetStringData(String colID) {
			// Default result when no case matches, so the method never returns null for a
			// recognised name.
			String outValue = String.Empty;
		
			switch( colID )
			{
				case "English":
					// Calling ToString on a string returns that same string, so this only throws
					// if the field was set to null after construction.
					outValue = _English.ToString();
					break;
				case "Japanese":
					outValue = _Japanese.ToString();
					break;
				case "German":
					outValue = _German.ToString();
					break;
				case "Spanish":
					outValue = _Spanish.ToString();
					break;
				case "Chinese":
					outValue = _Chinese.ToString();
					break;
				case "Italian":
					outValue = _Italian.ToString();
					break;
				case "French":
					outValue = _French.ToString();
					break;
				case "Korean":
					outValue = _Korean.ToString();
					break;
				case "Portuguese":
					outValue = _Portuguese.ToString();
					break;
				case "Russian":
					outValue = _Russian.ToString();
					break;
				// Last named column. No default case exists, so unknown names keep the initial
				// empty value.
				case "Manglish":
					outValue = _Manglish.ToString();
					break;
			}
			
			return outValue;
		}

		/// <summary>
		/// Maps a position to a language field in the same order as the fields. For example, 6
		/// returns the French text and 10 the Manglish text; a negative index or one of 11 or more
		/// returns String.Empty.
		/// </summary>
		public String GetStringDataByIndex(Int32 index) {
			// Returned unchanged for any index outside 0 to 10, which is why the indexer never
			// throws.
			String outValue = String.Empty;

			switch( index )
			{
				// Position 0 is English, the first language parameter after the ID.
				case 0:
					outValue = _English.ToString();
					break;
				case 1:
					outValue = _Japanese.ToString();
					break;
				case 2:
					outValue = _German.ToString();
					break;
				case 3:
					outValue = _Spanish.ToString();
					break;
				case 4:
					outValue = _Chinese.ToString();
					break;
				case 5:
					outValue = _Italian.ToString();
					break;
				case 6:
					outValue = _French.ToString();
					break;
				case 7:
					outValue = _Korean.ToString();
					break;
				case 8:
					outValue = _Portuguese.ToString();
					break;
				case 9:
					outValue = _Russian.ToString();
					break;
				// Position 10 is Manglish, which matches Length minus one.
				case 10:
					outValue = _Manglish.ToString();
					break;
			}
			
			return outValue;
		}

		
		/// <summary>
		/// Builds eleven brace-wrapped segments in field order, each followed by a space. An
		/// English-only row reads "{English : text} {Japanese : } ..." and ends with a trailing
		/// space after the Manglish segment.
		/// </summary>
		public override String ToString()
		{
			// Starts from an empty string and grows by one concatenation per language; each +=
			// produces a new string.
			String outValue = String.Empty;
			// The column label is a literal joined to the field value with " : ". An empty field
			// yields "{English : } ".
			outValue += "{" + "English" + " : " + _English.ToString() + "} ";
			outValue += "{" + "Japanese" + " : " + _Japanese.ToString() + "} ";
			outValue += "{" + "German" + " : " + _German.ToString() + "} ";
			outValue += "{" + "Spanish" + " : " + _Spanish.ToString() + "} ";
			outValue += "{" + "Chinese" + " : " + _Chinese.ToString() + "} ";
			outValue += "{" + "Italian" + " : " + _Italian.ToString() + "} ";
			outValue += "{" + "French" + " : " + _French.ToString() + "} ";
			outValue += "{" + "Korean" + " : " + _Korean.ToString() + "} ";
			outValue += "{" + "Portuguese" + " : " + _Portuguese.ToString() + "} ";
			outValue += "{" + "Russian" + " : " + _Russian.ToString() + "} ";
			outValue += "{" + "Manglish" + " : " + _Manglish.ToString() + "} ";

			// Includes every language even when it is empty, so the output always has eleven
			// segments.
			return outValue;
		}
		
		#endregion
	}

}//namespace Google2u 
