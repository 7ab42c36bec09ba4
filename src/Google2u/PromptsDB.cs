/*
 * Holds a fixed table of localized prompt texts as a single shared instance, and lets callers
 * fetch a row by rowIds member or by its name as a string. The private constructor fills Rows
 * once, in the same order as the rowIds members, so a member's numeric value is its row's index in
 * the list. Every getter relies on that by converting the id to int and indexing Rows, and the
 * string getters first turn the name into that id with Enum.Parse. Failed lookups that the getters
 * catch are logged through Unity's Debug.LogError and return null instead of throwing.
 */
using System;
using System.Collections.Generic;

using UnityEngine;                                      // Debug 

namespace Google2u
{
    // This is google2u generated code, do not modify by hand!
    public sealed class PromptsDB : IGoogle2uDB
    {
        /// <summary>
        /// Position i holds the row for rowIds value i, because the getters index by position.
        /// Inserting, removing or reordering entries would point enum members at the wrong rows
        /// unless the enum and rowNames change in step.
        /// </summary>
        public List<PromptsDBRow> Rows = new List<PromptsDBRow>();

        /// <summary>
        /// Runs once, on the first read of Instance, and appends all 52 rows in enum order. Each
        /// PromptsDBRow receives the row name first, matching a rowIds member and its rowNames
        /// entry, then eleven translation strings in a fixed column order.
        /// </summary>
        private PromptsDB() { // constructor
            
// Row 0, reached by rowIds.Awesome (value 0). All texts are verbatim literals, so the compiler
// applies no escape processing to them.
Rows.Add(new PromptsDBRow(
    "Awesome",
    @"AWESOME",
    @"やったぜ！",
    @"TOLL",
    @"FANTÁSTICO",
    @"厉害",
    @"FANTASTICO",
    @"GÉNIAL",
    @"대단합니다.",
    @"INCRÍVEL",
    @"ОТЛИЧНО",
    @"SYOK"
));
// {0} is a .NET composite-format placeholder, so formatting this text needs at least one argument.
// For example, String.Format on the first text with 50 gives "You got 50 Hex Coins!".
Rows.Add(new PromptsDBRow(
    "GainCoin",
    @"You got {0} Hex Coins!",
    @"ヘクスコインを\n{0}個獲得した！",
    @"",
    @"",
    @"获得{0}枚六角币！",
    @"Hai {0} monete esagonali!",
    @"Vous avez obtenu {0} hexapièces !",
    @"헥스 동전{0}개를 얻었습니다.",
    @"",
    @"У тебя есть гексомоненты: {0} шт.!",
    @"You got {0} Koins!"
));
// The \n in the second text is not a line break. Inside a verbatim string it stays as two
// characters, a backslash and an n, so turning it into a break is left to whatever displays the
// text.
Rows.Add(new PromptsDBRow(
    "GainCrystal",
    @"You got {0} Hex Crystals!",
    @"ヘクスクリスタルを\n{0}個獲得した！",
    @"",
    @"",
    @"获得{0}枚六角水晶！",
    @"Hai {0} cristalli esagonali!",
    @"Vous avez obtenu {0} hexacristaux !",
    @"헥스 크리스탈 {0}개를얻었습니다.",
    @"",
    @"У тебя есть гексокристаллы {0} шт.!",
    @"You got {0} Kristal!"
));
Rows.Add(new PromptsDBRow(
    "SpeedUpMissionDescription",
    @"Use {0} Hex Crystals to instantly complete the mission?",
    @"ヘクスクリスタルを\n{0}個を使用して、\nミッションを即時完了しますか？",
    @"",
    @"",
    @"使用{0}枚六角水晶完成此任务？",
    @"Usa {0} cristalli esagonali per completare immediatamente la missione?",
    @"Dépenser {0} hexacristaux pour terminer la mission maintenant ?",
    @"헥스 동전{0}개를 이용해 임무를\n 즉시 완료하시겠습니까?",
    @"",
    @"Потратить гексоскристаллы ({0}) на мгновенное выполнение задания?",
    @"Bagi {0} Kristal to siapkan ops hitam?"
));
Rows.Add(new PromptsDBRow(
    "UhOh",
    @"UH-OH",
    @"おっと…",
    @"",
    @"",
    @"糟糕",
    @"OH-OH",
    @"OH-OH",
    @"이런",
    @"",
    @"ОХ.",
    @"AIYA"
));
Rows.Add(new PromptsDBRow(
    "InsufficientCrystalDescription",
    @"It looks like you don't have enough crystals. Get more from the shop!",
    @"クリスタルが足りないようです。\nショップで購入して追加しよう！",
    @"",
    @"",
    @"你的水晶似乎不够。快去商店采购一些吧！",
    @"Sembra che tu non abbia abbastanza cristalli. Ottienine di più dal negozio!",
    @"On dirait qu'il vous manque quelques cristaux. Allez en récupérer à la boutique !",
    @"크리스탈이부족합니다. 상점에서 \n더구입하세요!",
    @"",
    @"Похоже, кристаллов у тебя маловато. Добудь еще в магазине!",
    @"It looks like you don't have enough Kristals. Get more from the shop!"
));
Rows.Add(new PromptsDBRow(
    "MissionSuccess",
    @"MISSION SUCCESS",
    @"ミッション成功",
    @"",
    @"",
    @"任务成功",
    @"MISSIONE COMPIUTA",
    @"MISSION RÉUSSIE",
    @"미션 성공",
    @"",
    @"ЗАДАНИЕ ВЫПОЛНЕНО",
    @"MISSION SUCCESS"
));
Rows.Add(new PromptsDBRow(
    "OneHeroRequired",
    @"You must have at least one hero in the team",
    @"チームには英雄が少なくとも\n1人必要です",
    @"",
    @"",
    @"队伍中至少需要一位英雄",
    @"Devi avere almeno un eroe nella squadra",
    @"Vous devez assigner au moins un héros à l'équipe",
    @"팀에 영웅이최소 한 명있어야 합니다.",
    @"",
    @"Нужно иметь хотя бы одного героя в команде",
    @"Kena ada at least one hero dalam kaki"
));
// Row 8. Formatting the first text with 5 gives "Reach level 5 to unlock this feature".
Rows.Add(new PromptsDBRow(
    "UnlockByLevel",
    @"Reach level {0} to unlock this feature",
    @"このフィーチャーはレベル\n{0}でアンロックされます",
    @"",
    @"",
    @"达到{0}级后可解锁此特色",
    @"Raggiungi il livello {0} per sbloccare questa funzione",
    @"Pour déverrouiller ceci, atteignez le niveau {0}",
    @"이 기능을 해제하려면 레벨 \n{0}에 도달하세요.",
    @"",
    @"Эта функция разблокируется на уровне {0}",
    @"Reach level {0} to unlock this feature"
));
Rows.Add(new PromptsDBRow(
    "UnlockByProgress",
    @"Play the main story to unlock this feature",
    @"このフィーチャーはメインス\nトーリーをプレイするとアンロックされます",
    @"",
    @"",
    @"参与主线故事可解锁此特色",
    @"Gioca la storia principale per sbloccare questa funzione",
    @"Pour déverrouiller ceci, progressez dans l'histoire principale",
    @"이 기능을 해제하려면 메인 \n스토리를플레이하세요.",
    @"",
    @"Пройди основной сюжет, чтобы разблокировать эту функцию",
    @"Play main story to unlock this feature"
));
// Row 10, matching rowIds.NoStamina = 10. GetRow(rowIds.NoStamina) converts the id to 10 and
// returns this entry, and GetRow("NoStamina") parses to the same value.
Rows.Add(new PromptsDBRow(
    "NoStamina",
    @"Not enough ENERGY.\nDo you want to refill for {0} Hex Crystals?",
    @"エネルギーが足りません。\nヘクスクリスタル{0}個で充填しますか？",
    @"",
    @"",
    @"能量不足。\n你想使用{0}枚六角水晶补充能量吗？",
    @"Energia del vigore insufficiente. \nVuoi riempire di {0} cristalli esagonali?",
    @"ÉNERGIE insuffisante.\nVoulez-vous vous réapprovisionner pour {0} hexacristaux ?",
    @"에너지가 부족합니다.\n 헥스 크리스탈 {0}개를충전하시겠습니까?",
    @"",
    @"Не хватает ЭНЕРГИИ\nПополнить запас энергии за гексокристаллы ({0})?",
    @"Tak cukup ENERGY.\nDo you want to refill for {0} Kristals?"
));
Rows.Add(new PromptsDBRow(
    "NoCoin",
    @"Not enough Hex Coins. You can get more Hex Coins at the shop.",
    @"ヘクスコインが足りません。\nショップで追加のヘクスコイ\nンを購入できます。",
    @"",
    @"",
    @"六角币不足。你可以在商店中购买更多六角币。",
    @"Non hai abbastanza monete esagonali. È possibile ottenerne di più monete esagonali presso il negozio.",
    @"Hexapièces insuffisantes. Obtenez davantage d'hexapièces à la boutique.",
    @"헥스 동전이부족합니다. \n상점에서 헥스 동전을 더얻을 수 있습니다.",
    @"",
    @"Не хватает гексокмонет Гексомонеты можно купить в магазине.",
    @"Tak cukup Koins. Buy more kat shop."
));
Rows.Add(new PromptsDBRow(
    "NoCrystal",
    @"Not enough Hex Crystals. You can get more Hex Crystals at the shop.",
    @"ヘクスクリスタルが足りません。\nショップで追加の\nヘクスクリスタルを購入できます。",
    @"",
    @"",
    @"六角水晶不足。你可以在商店中购买更多六角水晶。",
    @"Non hai abbastanza cristalli esagonali. Puoi ottenerne di più cristalli esagonali nel negozio.",
    @"Hexacristaux insuffisants. Obtenez davantage d'hexacristaux à la boutique.",
    @"헥스 크리스탈이 부족합니다. \n상점에서 헥스 크리스탈을 더 \n얻을 수 있습니다.",
    @"",
    @"Не хватает гексокристаллов. Гексокристаллы можно купить в магазине.",
    @"Tak cukup Kristals. Buy more kat shop."
));
Rows.Add(new PromptsDBRow(
    "NoItems",
    @"No more items to buy :(",
    @"これ以上購入できません :(",
    @"",
    @"",
    @"没有可买的东西了 :(",
    @"Non ci sono più articoli da comprare :(",
    @"Impossible d'en acheter d'avantage :(",
    @"구입할 아이템이 더 이상없습니다. :(",
    @"",
    @"Больше нечего покупать :(",
    @"Habis stok :("
));
Rows.Add(new PromptsDBRow(
    "NoLoot",
    @"Not enough {0} :(",
    @"{0}が足りません :(",
    @"",
    @"",
    @"{0}不足 :(",
    @"Non hai abbastanza {0} :(",
    @"Il vous manque : {0} :(",
    @"{0}이(가) 부족합니다. :(",
    @"",
    @"Не хватает трофеев ({0}) :(",
    @"Tak cukup {0} :("
));
Rows.Add(new PromptsDBRow(
    "NoCards",
    @"Not enough {0} cards",
    @"{0}カードが足りません",
    @"",
    @"",
    @"{0}卡牌不足",
    @"Non ci sono abbastanza {0} carte",
    @"Il vous manque des cartes {0}",
    @"{0} 카드가부족합니다.",
    @"",
    @"Не хватает карточек ({0})",
    @"Tak cukup {0} cards"
));
Rows.Add(new PromptsDBRow(
    "NoSuper",
    @"{0}'s SUPER SKILL isn't ready yet. Bounce your shots more to charge it up!",
    @"{0}のスーパースキルはまだ\n利用できません。チャージ\nするにはショットをもっと\nアップしてください！",
    @"",
    @"",
    @"{0}的超级技能尚未就绪。让飞弹多多弹跳即可进行充能！",
    @"La SUPER ABILITÀ di {0} non è ancora pronta. Fai rimbalzare  di più i tuoi lanci per ricaricarla!",
    @"{0}ne peut pas encore utiliser sa SUPER APTITUDE Faites rebondir davantage vos tirs pour la recharger !",
    @"{0}의 슈퍼기술은 아직준비가 안 \n되어 있습니다. 사격을 반동시켜\n더 충전하세요!",
    @"",
    @"{0} — СУПЕРСПОСОБНОСТЬ еще не готова. Рикошеты при выстрелах помогут ее зарядить!",
    @"{0}'s SUPER SKILL belum ready lagi. Bounce your shots more to charge it up!"
));
// This row uses two placeholders, {0} and {1}, so formatting needs two arguments. With only one
// argument, String.Format throws FormatException because index 1 has no value.
Rows.Add(new PromptsDBRow(
    "Revive",
    @"Revive using Hex Crystals?\n\nCost: {0}\nOwn: {1}",
    @"ヘクスクリスタルを使用して\n蘇生しますか？\n\nコスト：{0}\n所有数：{1}",
    @"",
    @"",
    @"使用六角水晶复活吗？\n\n花费：{0}\n当前持有：{1}",
    @"Rivivi usando i cristalli esagonali?\n\nCosto: {0}\nDa: {1}",
    @"Réanimer à l'aide d'hexacristaux ?\n\nCoût : {0}\nVous en avez : {1}",
    @"헥스 크리스탈로 부활하시겠습니까?\n\n비용: {0}\n보유 중{1}",
    @"",
    @"Оживить за гексокристаллы?\n\nСтоимость: {0}\nВ наличии: {1}",
    @"Revive using Kristals?\n\nCost: {0}\nOwn: {1}"
));
Rows.Add(new PromptsDBRow(
    "CollectCard",
    @"Collect {0} cards to unlock\n\nYou can get more cards from the chests in the shop!",
    @"アンロックするには{0}カード\nを集めてください\n\nショップの箱でもっと\nカードを手に入れることが\nできます！",
    @"",
    @"",
    @"收集{0}张卡牌即可解锁\n\n你可从商店宝箱中获得更多卡牌！",
    @"Colleziona {0} carte per sbloccare\n\nPuoi ottenere più carte dai scrigni nel negozio!",
    @"Pour déverrouiller ceci, récupérez des cartes de {0}\n\nVous pouvez obtenir des plus de cartes dans les coffres de la boutique !",
    @"카드 {0}장을모아 해제하세요.\n\n상점의 보물 상자에서 카드를 더\n얻을수 있습니다!",
    @"",
    @"Чтобы разблокировать, собери карточки ({0} шт.)\n\nКарточки можно получить из сундуков в магазине!",
    @"Collect {0} cards to unlock\n\nGet more kat shop."
));
Rows.Add(new PromptsDBRow(
    "HeroUnlocked",
    @"{0} UNLOCKED!",
    @"{0}をアンロックしました！",
    @"",
    @"",
    @"{0} 已解锁！",
    @"{0} SBLOCCATO!",
    @"{0} DÉVERROUILLÉ(E) !",
    @"{0} 해제!",
    @"",
    @"{0} РАЗБЛОКИРОВАНО!",
    @"{0} UNLOCKED!"
));
// This row has three placeholders, {0}, {1} and {2}, so callers that format it must pass at least
// three values.
Rows.Add(new PromptsDBRow(
    "DeployedMission",
    @"{0}, {1} and {2} were deployed for the mission. I wonder what they'll bring home later.",
    @"{0}、{1} と {2} がミッションに配置されました。\n後で彼らが何を持ち帰るか楽しみです。",
    @"",
    @"",
    @"{0}，{1}和{2}已部署参加此任务。不知他们会带些什么回来。",
    @"{0}, {1} e {2} sono stati schierati per la missione. Mi chiedo che cosa porteranno a casa più tardi.",
    @"{0}, {1} et {2} ont été déployés sur cette mission. Je me demande ce qu'ils vont nous rapporter.",
    @"{0}, {1}, {2} 이(가) 임무에 배치되었습니다. 무엇을 가져가게될지 궁금하군요.",
    @"",
    @"{0}, {1} и {2} отправлены на задание. Интересно, что они принесут с собой, когда вернутся.",
    @"{0}, {1} and {2} were deployed for the mission. I wonder what they'll bring home later."
));
Rows.Add(new PromptsDBRow(
    "EquippedTech",
    @"Equipped {0}!",
    @"{0}を装備済み！",
    @"",
    @"",
    @"已装备{0}！",
    @"Dotato di {0}!",
    @"{0} équipée !",
    @"{0}을(를) 장착했습니다!",
    @"",
    @"Используется {0}!",
    @"Equipped {0}!"
));
Rows.Add(new PromptsDBRow(
    "AdNotAvailable",
    @"Ads are not available right now. Try again later.",
    @"現在広告は利用できません。\nあとでもう一度お試しください。",
    @"",
    @"",
    @"当前没有可用的广告。请稍后再试。",
    @"Gli annunci non sono disponibili in questo momento. Riprovaci più tardi.",
    @"Les pubs sont indisponibles pour l'instant. Réessayez plus tard.",
    @"지금 광고를사용할 수 없습니다. \n나중에 다시 시도하세요.",
    @"",
    @"В данный момент нет доступной рекламы. Повтори попытку позже.",
    @"Ads takde sekarang. Nanti try again!"
));
Rows.Add(new PromptsDBRow(
    "AdSkipped",
    @"Ads were skipped. The rewards are gone. :(",
    @"広告がスキップされました。\n報酬が失われました。:(",
    @"",
    @"",
    @"已跳过广告。奖励没有了。:(",
    @"Gli annunci sono stati saltati. I premi sono estinti. :(",
    @"Vous avez passé la pub. Vous n'obtiendrez pas les récompenses. :(",
    @"광고를 건너뛰었습니다. 보상이\n사라졌습니다. :(",
    @"",
    @"Рекламные ролики пропущены. Ты не получишь награду. :(",
    @"Ads were skipped. Reward sudah gone. :("
));
Rows.Add(new PromptsDBRow(
    "AdFailed",
    @"Ads failed to load. Try again later!",
    @"広告の読み込みに失敗しました。\nあとでもう一度お試しください！",
    @"",
    @"",
    @"广告加载失败。请稍后再试！",
    @"Impossibile caricare gli annunci. Riprovaci più tardi!",
    @"Les pubs n'ont pas pu se lancer. Réessayez plus tard !",
    @"광고를 불러오지 못했습니다. \n나중에다시 시도하세요!",
    @"",
    @"Не удалось загрузить рекламу. Повтори попытку позже!",
    @"Ads tak load-lah.  Nanti try again!"
));
Rows.Add(new PromptsDBRow(
    "NoFreeGift",
    @"Your FREE GIFT is not ready yet. Try again later :)",
    @"無料ギフトはまだ利用\nできません。あとでもう一度\nお試しください :)",
    @"",
    @"",
    @"你的免费礼物尚未准备好。请稍后再试:)",
    @"Il tuo REGALO GRATUITO non è ancora pronto. Riprovaci più tardi :)",
    @"Votre CADEAU GRATUIT n'est pas encore prêt. Réessayez plus tard :)",
    @"무료 선물이아직 준비되지 않았습니다.\n나중에다시 시도하세요. :)",
    @"",
    @"ПОДАРОК еще не готов. Повтори попытку позже :)",
    @"Your FREE GIFT ibelum lagi ada. Nanti try again :)"
));
Rows.Add(new PromptsDBRow(
    "StaminaRefilled",
    @"ENERGY refilled! Full speed ahead!",
    @"エネルギーが充填されました！\nフルスピード準備完了！",
    @"",
    @"",
    @"能量已补满！全速前进！",
    @"ENERGIA del vigore ricaricata! Avanti tutta!",
    @"ÉNERGIE réapprovisionnée ! En avant toute !",
    @"에너지가 충전되었습니다! 최고\n속도로 전진!",
    @"",
    @"Запас ЭНЕРГИИ пополнен! Полный вперед!",
    @"ENERGY penuh! Full speed ahead!"
));
Rows.Add(new PromptsDBRow(
    "RateUs",
    @"Rate Us",
    @"評価をお願いします",
    @"",
    @"",
    @"评价我们",
    @"Valutaci",
    @"Évaluez-nous",
    @"평가하기",
    @"",
    @"Оценить нас",
    @"Rate Us"
));
Rows.Add(new PromptsDBRow(
    "RateUsDescription",
    @"Enjoying War Pods? Let us know by rating our game :)",
    @"War Podsをお楽しみいただい\nていますか？ゲームを評価し\nて満足度を教えてください :)",
    @"",
    @"",
    @"喜欢玩《末日机甲风暴》吗？请评价我们的游戏，让我们知道吧 :)",
    @"Ti piacciono i War Pods? Fateci sapere valutando il nostro gioco :)",
    @"Vous aimez WarPods ? Prouvez-le en évaluant notre jeu :)",
    @"War Pods를 재미있게즐기셨나요?\n게임을 평가해서 알려주세요. :)",
    @"",
    @"Нравится WarPods? Сообщи нам об этом, оценив нашу игру :)",
    @"Fun or not? If can, tolong rate us lah. For awhile only. Very fast wan."
));
Rows.Add(new PromptsDBRow(
    "NoInternet",
    @"It looks like we need the magic of the INTERNET for this. Check your connection.",
    @"実行するにはインターネッ\nトの魔力が必要なようです。\n接続を確認してください。",
    @"",
    @"",
    @"看起来我们需要连上神奇的互联网才能继续进行。请检查你的网络连接。",
    @"Sembra che abbiamo bisogno della magia di INTERNET per questo. Controlla la tua connessione.",
    @"Pour accomplir ceci, nous aurons besoin de la magie d'INTERNET. Vérifiez votre connexion.",
    @"인터넷의 마법이 필요한것 같습니다.\n연결을 확인하세요.",
    @"",
    @"Похоже, нам понадобится магия ИНТЕРНЕТА. Проверь соединение.",
    @"Eh? No internet. Here got wifi ah?"
));
Rows.Add(new PromptsDBRow(
    "LevelToRankUp",
    @"{0} needs to be at level {1} to rank up",
    @"{0}がレベル{1}になるとランク\nアップします",
    @"",
    @"",
    @"{0} 需要到达等级{1}才能进行升级",
    @"{0} deve essere al livello {1} per salire di rango",
    @"{0} doit être au niveau {1} pour gagner un rang",
    @"{0}이(가) 랭크를 올리려면 레벨\n{1}에 도달해야합니다.",
    @"",
    @"{0} — для повышения ранга нужен уровень {1}",
    @"{0} needs to be at level {1} for promosyen"
));
Rows.Add(new PromptsDBRow(
    "UpdateApp",
    @"Looks like you need to update the game before you can join the event. \n\nWould you like to update now?",
    @"今すぐゲームを更新する",
    @"",
    @"",
    @"似乎需要更新游戏才能加入此活动。\n\n是否要立刻进行升级？",
    @"Sembra che devi aggiornare il gioco prima di poter partecipare all'evento.\n\nVuoi aggiornare ora?",
    @"Mettre à jour le jeu maintenant",
    @"지금 게임 업데이트",
    @"",
    @"Обновите игру сейчас",
    @"Updat"
));
// Inside a verbatim string a doubled quote "" yields one quote character, so the first text puts
// OK between plain double quotes. Its leading and trailing \n pairs also stay as literal
// backslash-n characters.
Rows.Add(new PromptsDBRow(
    "GuestInfo",
    @"\nAre you sure you want to play as guest? Creating an account lets you play across devices.\n\nPress ""OK"" to continue as guest.\n",
    @"",
    @"",
    @"",
    @"",
    @"\nSei sicuro di voler giocare come ospite? La creazione di un account ti consente di giocare su tutti i dispositivi\n\n Premi"" ""OK"" per continuare come ospite.\n",
    @"",
    @"",
    @"",
    @"",
    @""
));
Rows.Add(new PromptsDBRow(
    "GuestAccount",
    @"Guest",
    @"ゲスト",
    @"",
    @"",
    @"游客",
    @"Ospite",
    @"Invité",
    @"게스트",
    @"",
    @"Гость",
    @"Guest"
));
Rows.Add(new PromptsDBRow(
    "TranslationUpdate",
    @"The game will restart to apply the new language",
    @"新しい言語を適用するには\nゲームを再起動してください",
    @"",
    @"",
    @"新语言将在游戏重启后启用",
    @"Il gioco si riavvierà per applicare la nuova lingua",
    @"Afin d'appliquer le changement de langue, le jeu va redémarrer",
    @"새 언어 적용후 게임이 다시\n시작됩니다.",
    @"",
    @"Игра перезапустится на другом языке.",
    @"The game will restart to apply the new language"
));
// Some translations place {1} before {0}. Composite formatting allows this because arguments are
// matched by index, not by where the placeholder sits in the text. For example, with arguments
// ("X", 30), every column still puts X where {0} is and 30 where {1} is.
Rows.Add(new PromptsDBRow(
    "ArtifactUnlock",
    @"Do you want to unlock {0} using {1} Medals?",
    @"{1}メダルを使用して{0}\nをアンロックしますか？",
    @"",
    @"",
    @"你想用{1}勋章解锁{0}吗？",
    @"Vuoi sbloccare {0} usando {1} Medaglie?",
    @"Voulez-vous déverrouiller {0} avec {1} médailles ?",
    @"메달 {1}개로{0}을(를)\n해제하시겠습니까?",
    @"",
    @"{0} — разблокировать за медали ({1})?",
    @"Do you want to unlock {0} using {1} Medals?"
));
Rows.Add(new PromptsDBRow(
    "NewArtifact",
    @"New Artifact",
    @"新たな アーティファクト",
    @"",
    @"",
    @"新神器",
    @"Nuovo artefatto",
    @"Nouvel artefact",
    @"새 유물",
    @"",
    @"Новый артефакт",
    @"New Artifact"
));
Rows.Add(new PromptsDBRow(
    "AbortConfirm",
    @"Are you sure you want to abort the mission?",
    @"このミッションを中止しても\nよいですか？",
    @"",
    @"",
    @"确定要放弃任务吗？",
    @"Sei sicuro di voler interrompere la missione?",
    @"Voulez-vous vraiment abandonner la mission ?",
    @"정말로 임무를 취소하시겠습니까?",
    @"",
    @"Прервать выполнение задания?",
    @"Are you sure you want to abort the mission?"
));
Rows.Add(new PromptsDBRow(
    "MissionAborted",
    @"Mission Aborted",
    @"ミッション中止",
    @"",
    @"",
    @"任务已放弃",
    @"Missione interrotta",
    @"Abandon de la mission",
    @"임무 취소됨",
    @"",
    @"Задание прервано",
    @"Ops Hitam Aborted"
));
Rows.Add(new PromptsDBRow(
    "AbortDone",
    @"The team is back home!",
    @"チームが帰還しました！",
    @"",
    @"",
    @"队伍回家啦！",
    @"La squadra è tornata a casa!",
    @"L'équipe est de retour !",
    @"팀이 돌아왔습니다!",
    @"",
    @"Команда вернулась домой!",
    @"Skuad come back already!"
));
Rows.Add(new PromptsDBRow(
    "NotLoggedIn",
    @"Not Logged In",
    @"ログインしていません",
    @"",
    @"",
    @"尚未登录",
    @"Accesso non effettuato",
    @"Non connecté(e)",
    @"로그인되지않음",
    @"",
    @"Не выполнен вход в систему",
    @"Not Logged In"
));
Rows.Add(new PromptsDBRow(
    "InsufficientCardToMedal",
    @"Not enough cards to exchange for medals",
    @"メダル交換に十分なカード\nがありません",
    @"",
    @"",
    @"卡片数量不足以交换勋章",
    @"Non hai abbastanza carte per lo scambio di medaglie",
    @"Cartes insuffisantes pour échanger contre des médailles",
    @"카드가 부족해 메달로\n바꿀 수 없습니다.",
    @"",
    @"Недостаточно карточек для обмена на медали",
    @"Not enough cards to exchange for medals wor"
));
Rows.Add(new PromptsDBRow(
    "SomethingWrong",
    @"Something went wrong. Try again later :(",
    @"エラーが発生しました。\nあとでもう一度お試しください\n何らかのエラーが発生しました。\nあとでもう一度お試しください :(",
    @"",
    @"",
    @"发生了错误。请稍后重试:(",
    @"Qualcosa è andato storto. Riprovaci più tardi :(",
    @"Une erreur s'est produite. Réessayez plus tard :( Une erreur s'est produite. Réessayez plus tard :(",
    @"문제가 발생했습니다.\n나중에 다시\n시도하세요. :(문제가 발생했습니다.\n나중에 다시 시도하세요. :(",
    @"",
    @"Что-то пошло не так. Повтори попытку позже. :( Что-то пошло не так. Повтори попытку позже :(",
    @"Something went wrong. Nanti try again :("
));
Rows.Add(new PromptsDBRow(
    "UnstableConnection",
    @"Try another connection and restart WarPods",
    @"他の接続を試して、WarPods\nを再起動してください",
    @"",
    @"",
    @"请尝试其他连接方式，并重启WarPods",
    @"Prova un'altra connessione e riavvia WarPods",
    @"Essayez de vous connecter sur un autre réseau et de redémarrer WarPods",
    @"연결을 확인하고WarPods를다시\n시도하세요.",
    @"",
    @"Смени подключение и перезапусти WarPods",
    @"Try another connection and restart WarPods"
));
Rows.Add(new PromptsDBRow(
    "ServerError",
    @"Looks like there's a problem with our servers. Try logging in again later",
    @"サーバーに問題があるようです。\nあとでもう一度ログインしてみてださい",
    @"",
    @"",
    @"我们的服务器似乎出问题了。请稍后重新登录",
    @"Sembra che ci sia un problema con i nostri server. Prova ad accedere di nuovo più tardi",
    @"On dirait que nos serveurs rencontrent des soucis. Essayez de vous connecter plus tard",
    @"서버에 문제가 생겼습니다.\n나중에다시 로그인하세요.",
    @"",
    @"Похоже, что-то не так с серверами. Попробуй войти позже.",
    @"Mungkin server got problem le. Later try log in again"
));
Rows.Add(new PromptsDBRow(
    "AuthFail",
    @"{0} authentication failed. Try again later",
    @"{0}の認証に失敗しました。\nあとでもう一度お試しください",
    @"",
    @"",
    @"{0} 认证失败。请稍后重试",
    @"{0} autenticazione fallita. Riprovaci più tardi",
    @"{0} a échoué son authentification Réessayez plus tard",
    @"{0} 인증에실패했습니다.\n나중에다시 시도하세요.",
    @"",
    @"{0} аутентификация не удалась. Повтори попытку позже",
    @"{0} authentication failed. Nanti cuba lagi"
));
Rows.Add(new PromptsDBRow(
    "NotEnoughShiftyCoins",
    @"Not enough Shifty Coins",
    @"シフティコインが足りません。",
    @"",
    @"",
    @"万变币不足",
    @"Non hai abbastanza monete Shifty",
    @"Pas assez de pièces de Patte-pelu",
    @"시프티스 동전이부족합니다. ",
    @"",
    @"Недостаточно монет Проныры",
    @"Tak cukup Shifty Koins"
));
Rows.Add(new PromptsDBRow(
    "StillOnMission",
    @"{0} is still on a mission",
    @"{0} がミッションに配置されました。",
    @"",
    @"",
    @"{0}任务进行中",
    @"{0} è ancora in missione",
    @"{0} est encore en mission",
    @"{0} 이(가) 임무에 배치되었습니다.",
    @"",
    @"{0} все еще на задании",
    @"{0} is still on a ops hitam"
));
// Row 48. Like the unlock row, its columns order {0} and {1} differently, so the argument order
// callers pass must stay name first, then medal count.
Rows.Add(new PromptsDBRow(
    "ArtifactUpgrade",
    @"Do you want to upgrade {0} using {1} Medals?",
    @"{1}メダルを使用して{0}\nをアップグレードしますか？",
    @"",
    @"",
    @"你想用{1}个勋章升级{0}吗？",
    @"Vuoi aggiornare {0} usando {1} Medaglie?",
    @"Voulez-vous améliorer {0} en utilisant {1} médailles ?",
    @"메달 {1}개로{0}을(를)\n업그레이드하시겠습니까?",
    @"",
    @"{0}: хотите улучшить, использовав медали ({1})?",
    @"Do you want to upgrade {0} using {1} Medals?"
));
// Row 49, rowIds.ClearTutorial. No placeholders, so the text can be shown without formatting.
Rows.Add(new PromptsDBRow(
    "ClearTutorial",
    @"Win chapter 1 to unlock this event!",
    @"",
    @"",
    @"",
    @"完成第1章即可解锁此活动！",
    @"Vinci il capitolo 1 per sbloccare questo evento!",
    @"Gagnez le chapitre 1 pour débloquer cet événement!",
    @"",
    @"",
    @"",
    @""
));
Rows.Add(new PromptsDBRow(
    "HiddenStuffPrompt",
    @"Find and collect {0} from all menus daily",
    @"すべてのメニューから1日あたり {0}を検索して収集する",
    @"",
    @"",
    @"每天从所有菜单中查找并收集{0}个",
    @"Trova e raccogli {0} da tutti i menu di ogni giorno",
    @"Trouver et collecter {0} de tous les menus tous les jours",
    @"모든 메뉴에서 하루에 {0}을 찾아 수집하십시오.",
    @"",
    @"Найти и собрать {0} из всех меню в день.",
    @"Find and collect {0} from all menus daily"
));
// The final row, index 51, matching rowIds.RefreshShop, the last enum member. New rows must be
// appended after it together with a new enum member and rowNames entry to keep indexes aligned.
Rows.Add(new PromptsDBRow(
    "RefreshShop",
    @"Refresh the shop using {0} Hex Crystals?",
    @"{0} ヘクスクリスタルを使用してショップをリセットしますか？",
    @"",
    @"",
    @"使用{0} 六角水晶重置商店",
    @"Reimposta il negozio utilizzando {0} CRISTALLI ESAGONALI?",
    @"Réinitialisez le magasin en utilisant {0} Hexacristaux?",
    @"{0} 헥스 크리스탈를 사용하여 상점을 재설정 하시겠습니까?",
    @"",
    @"Сбросить магазин, используя {0} Hex Crystals?",
    @""
));
        }

        /// <summary>
        /// Reading Instance touches NestedPromptsDB.instance, which triggers that class's type
        /// initializer and so builds the table on first use. Every later read returns the same
        /// object.
        /// </summary>
        public static PromptsDB Instance { get { return NestedPromptsDB.instance; } }

        /// <summary>
        /// This holder class gives lazy, thread-safe creation. The runtime runs a type's static
        /// initialization once, even when several threads reach it together, and only when the type
        /// is first used.
        /// </summary>
        class NestedPromptsDB {
            /// <summary>
            /// An explicit static constructor keeps the compiler from marking the type
            /// beforefieldinit. As a result, instance is not created before its first access.
            /// </summary>
            static NestedPromptsDB() {}
            /// <summary>
            /// This line can call the private PromptsDB constructor because a nested type has
            /// access to the private members of its enclosing type.
            /// </summary>
            internal static readonly PromptsDB instance = new PromptsDB();
        }

        // enumerations that match rows in google sheet
        public enum rowIds {
            /// <summary>
            /// The members have no explicit values, so they count up from 0 in declaration order:
            /// Awesome is 0, GainCoin is 1, and so on. Each value must equal the position of the
            /// matching Rows.Add call in the constructor.
            /// </summary>
            Awesome,
            GainCoin,
            GainCrystal,
            SpeedUpMissionDescription,
            UhOh,
            InsufficientCrystalDescription,
            MissionSuccess,
            OneHeroRequired,
            UnlockByLevel,
            UnlockByProgress,
            NoStamina,
            NoCoin,
            NoCrystal,
            NoItems,
            NoLoot,
            NoCards,
            NoSuper,
            /// <summary>
            /// Revive has value 17, so GetGenRow(rowIds.Revive) and GetRow(rowIds.Revive) both
            /// return Rows[17], the row whose text takes a cost and an owned amount.
            /// </summary>
            Revive,
            CollectCard,
            HeroUnlocked,
            DeployedMission,
            EquippedTech,
            AdNotAvailable,
            AdSkipped,
            AdFailed,
            NoFreeGift,
            StaminaRefilled,
            RateUs,
            RateUsDescription,
            NoInternet,
            LevelToRankUp,
            UpdateApp,
            GuestInfo,
            GuestAccount,
            TranslationUpdate,
            ArtifactUnlock,
            NewArtifact,
            AbortConfirm,
            MissionAborted,
            AbortDone,
            NotLoggedIn,
            InsufficientCardToMedal,
            SomethingWrong,
            UnstableConnection,
            ServerError,
            AuthFail,
            NotEnoughShiftyCoins,
            StillOnMission,
            ArtifactUpgrade,
            ClearTutorial,
            HiddenStuffPrompt,
            /// <summary>
            /// RefreshShop is the last member, with value 51, so the valid range of ids is 0 to 51,
            /// one per row added.
            /// </summary>
            RefreshShop,
        };

        // this section contains row names in a human readable format that can be added to the name manager for this sheet
        public string[] rowNames = {"Awesome", "GainCoin", "GainCrystal", "SpeedUpMissionDescription", "UhOh", "InsufficientCrystalDescription", "MissionSuccess", "OneHeroRequired", "UnlockByLevel", "UnlockByProgress", "NoStamina", "NoCoin", "NoCrystal", "NoItems", "NoLoot", "NoCards", "NoSuper", "Revive", "CollectCard", "HeroUnlocked", "DeployedMission", "EquippedTech", "AdNotAvailable", "AdSkipped", "AdFailed", "NoFreeGift", "StaminaRefilled", "RateUs", "RateUsDescription", "NoInternet", "LevelToRankUp", "UpdateApp", "GuestInfo", "GuestAccount", "TranslationUpdate", "ArtifactUnlock", "NewArtifact", "AbortConfirm", "MissionAborted", "AbortDone", "NotLoggedIn", "InsufficientCardToMedal", "SomethingWrong", "UnstableConnection", "ServerError", "AuthFail", "NotEnoughShiftyCoins", "StillOnMission", "ArtifactUpgrade", "ClearTutorial", "HiddenStuffPrompt", "RefreshShop"};


        // generic get for the main id (preferred so you get intellisense and can catch mistakes at compile time)
        public IGoogle2uRow GetGenRow( String in_RowString )
        {
            // ret stays null when the handler below catches a failure, so callers get null rather
            // than an exception and must check for it.
            IGoogle2uRow ret = null;
            try {
                // Enum.Parse is case-sensitive here, so "NoStamina" gives 10 and returns Rows[10],
                // while "noStamina" fails. It also accepts a numeric string such as "3", which
                // becomes value 3, SpeedUpMissionDescription. An unknown name raises
                // ArgumentException, which is handled below.
                ret = Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)];
            } catch(ArgumentException) {
                // ArgumentNullException and ArgumentOutOfRangeException both derive from
                // ArgumentException. So a null name, or a numeric string past the last row such as
                // "99", also lands here, logs this message and returns null.
                Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
            }
            return ret;
        }
        public IGoogle2uRow GetGenRow( rowIds in_RowID )
        {
            IGoogle2uRow ret = null;
            try {
                // Converting the id to int yields its enum value, which is the row's index. For
                // example, rowIds.AuthFail is 45, so Rows[45] is returned. The result is typed as
                // IGoogle2uRow for callers that handle rows of any table generically.
                ret = Rows[((int)in_RowID)];
            } catch(KeyNotFoundException e) {
                Debug.LogError(in_RowID + " not found: " + e.Message);
            }
            return ret;
        }
        // end of generic get

        // specialized getters to return the expected return type
        // NOTE: does not guarantee that the generated code and the row structure are up to date. 
        public PromptsDBRow GetRow( rowIds in_RowID )
        {
            // Starts as null and is only replaced by a successful lookup below.
            PromptsDBRow ret = null;
            try {
                // Same position lookup as GetGenRow(rowIds), but the result is typed as
                // PromptsDBRow, so callers reach the row's own members without casting.
                ret = Rows[((int)in_RowID)];
            } catch(KeyNotFoundException e) {
                Debug.LogError(in_RowID + " not found: " + e.Message);
            }
            return ret;
        }
                    
        /// <summary>
        /// String form of GetRow. It parses and indexes exactly like GetGenRow(String), logging and
        /// returning null when the name is rejected.
        /// </summary>
        public PromptsDBRow GetRow( String in_RowString )
        {
            PromptsDBRow ret = null;
            try {
                // For example, GetRow("HeroUnlocked") parses to 19 and returns Rows[19]. A leading
                // or trailing space around the name is tolerated by Enum.Parse, but different
                // letter case is not.
                ret = Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)];
            } catch(ArgumentException) {
                Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
            }
            return ret;
        }
    }
}
