using System.Collections.Generic;
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

/// Daily Task Database
namespace Google2u
{
    public sealed class DailyTaskDB: IGoogle2uDB
    {
        /// Singleton instance of DailyTaskDB
        public static DailyTaskDB Instance
        {
            get { return NestedDailyTaskDB.instance; }
        }

        public string[] rowNames = 
        {
            "CompleteAll",
            "CheckCommunity",
            "GetTotalDamage",
            "GetTotalDamageInOneTurn",
            "UseSuper",
            "PlayLevel",
            "UseStamina",
            "KillEnemies",
            "CompleteMission",
            "WatchAd",
            "BreakBlocks",
            "SpendCoin",
        };

        // Add rowIDs values here to form the key to the Rows list
        // Example: key = Rows[(int)rowIds.SampleString];
        public enum rowIds
        {
            CompleteAll,
            CheckCommunity,
            GetTotalDamage,
            GetTotalDamageInOneTurn,
            UseSuper,
            PlayLevel,
            UseStamina,
            KillEnemies,
            CompleteMission,
            WatchAd,
            BreakBlocks,
            SpendCoin
        }

        public List<DailyTaskDBRow> Rows = new List<DailyTaskDBRow>();

    private DailyTaskDB()
    {
        // Populating the information of the Rows here
        Rows.Add(new DailyTaskDBRow(
                "CompleteAll", // ID
                "Complete all daily tasks", // English
                "すべてのデイリータスクを完了する", // Japanese
                "", // German
                "", // Spanish
                "完成所有日常任务", // Chinese
                "Completa tutte le attività quotidiane", // Italian
                "Terminer toutes les tâches quotidiennes", // French
                "모든일간과제를 완료하세요.", // Korean
                "", // Portuguese
                "Выполни все ежедневные задания", // Russian
                "Complete all daily tasks"));
        Rows.Add(new DailyTaskDBRow(
                "CheckCommunity", // ID
                "Check out the community page", // English
                "コミュニティページを見る", // Japanese
                "", // German
                "", // Spanish
                "查看社区页面", // Chinese
                "Controlla la pagina della community", // Italian
                "Visiter la page de la communauté", // French
                "커뮤니티페이지를확인하세요.", // Korean
                "", // Portuguese
                "Загляни на страницу сообщества", // Russian
                "Check out the community page"));
        Rows.Add(new DailyTaskDBRow(
                "GetTotalDamage", // ID
                "Deal a total damage of {0}", // English
                "合計ダメージ{0}を与える", // Japanese
                "", // German
                "", // Spanish
                "总计造成{0}点伤害", // Chinese
                "Infligge un danno totale di {0}", // Italian
                "Infliger un total de {0} dégâts", // French
                "{0}의총 피해량을 입히세요.", // Korean
                "", // Portuguese
                "Нанеси общий урон {0}", // Russian
                "Deal a total damage of {0}"));
        Rows.Add(new DailyTaskDBRow(
                "GetTotalDamageInOneTurn", // ID
                "Deal a total damage of {0} in one turn", // English
                "1ターンで合計ダメージ{0}を与える", // Japanese
                "", // German
                "", // Spanish
                "一回合内总计造成{0}点伤害", // Chinese
                "Infligge un danno totale di {0} in un turno", // Italian
                "Infliger un total de {0} dégâts en un seul tour", // French
                "한 턴에{0}의총 피해량을 입히세요.", // Korean
                "", // Portuguese
                "Нанеси общий урон {0} за один ход", // Russian
                "Deal a total damage of {0} in one turn"));
        Rows.Add(new DailyTaskDBRow(
                "UseSuper", // ID
                "Use super powers {0} times", // English
                "スーパーパワーを{0}回使用する", // Japanese
                "", // German
                "", // Spanish
                "使用超能力{0}次", // Chinese
                "Usa le super abilità {0} volte", // Italian
                "Utiliser vos Super pouvoirs {0} fois.", // French
                "슈퍼파워를{0}번사용하세요.", // Korean
                "", // Portuguese
                "Используй суперспособности {0} раз(а)", // Russian
                "Guna super power {0} times"));
        Rows.Add(new DailyTaskDBRow(
                "PlayLevel", // ID
                "Complete {0} episodes", // English
                "エピソード{0}個を完了", // Japanese
                "", // German
                "", // Spanish
                "完成{0}个事件", // Chinese
                "Completa {0} episodi", // Italian
                "Terminer {0} épisodes", // French
                "에피소드{0}개를 완료하세요.", // Korean
                "", // Portuguese
                "Пройди {0} эпизод(а, ов)", // Russian
                "Habiskan {0} episod"));
        Rows.Add(new DailyTaskDBRow(
                "UseStamina", // ID
                "Use {0} stamina", // English
                "スタミナを{0}個使用する", // Japanese
                "", // German
                "", // Spanish
                "使用{0}点耐力", // Chinese
                "Usa {0} stamina del vigore", // Italian
                "Dépenser {0} points d'énergie", // French
                "스태미너{0}개를 사용하세요.", // Korean
                "", // Portuguese
                "Используй {0} выносливости", // Russian
                "Guna {0} stamina"));
        Rows.Add(new DailyTaskDBRow(
                "KillEnemies", // ID
                "Destroy {0} enemies", // English
                "敵を{0}体破壊する", // Japanese
                "", // German
                "", // Spanish
                "摧毁{0}个敌人", // Chinese
                "Distruggi {0} nemici", // Italian
                "Vaincre {0} ennemis", // French
                "적{0}명을 처치하세요.", // Korean
                "", // Portuguese
                "Уничтожь след. кол-во противников: {0}", // Russian
                "Destroy {0} enemies"));
        Rows.Add(new DailyTaskDBRow(
                "CompleteMission", // ID
                "Complete {0} missions", // English
                "ミッション{0}個を完了", // Japanese
                "", // German
                "", // Spanish
                "完成{0}项任务", // Chinese
                "Completa {0} missioni", // Italian
                "Terminer {0} missions", // French
                "임무{0}개를 완료하세요.", // Korean
                "", // Portuguese
                "Выполни след. кол-во заданий: {0}", // Russian
                "Finish kao {0} missions"));
        Rows.Add(new DailyTaskDBRow(
                "WatchAd", // ID
                "Watch {0} ads", // English
                "広告を{0}個見る", // Japanese
                "", // German
                "", // Spanish
                "查看{0}则广告", // Chinese
                "Guarda {0} annunci", // Italian
                "Regarder {0} pubs", // French
                "광고{0}개를 보세요.", // Korean
                "", // Portuguese
                "Посмотри рекламу {0} раз(а)", // Russian
                "Tengok {0} ads"));
        Rows.Add(new DailyTaskDBRow(
                "BreakBlocks", // ID
                "Destroy {0} blocks", // English
                "ブロックを{0}個破壊する", // Japanese
                "", // German
                "", // Spanish
                "摧毁{0}个方块", // Chinese
                "Distruggi {0} blocchi", // Italian
                "Détruite {0} blocs", // French
                "블록{0}개를 파괴하세요.", // Korean
                "", // Portuguese
                "Разбей след. кол-во блоков {0}", // Russian
                "Hampuskan {0} blocks"));
        Rows.Add(new DailyTaskDBRow(
                "SpendCoin", // ID
                "Spend {0} Hex Coins", // English
                "ヘクスコインを{0}個消費する", // Japanese
                "", // German
                "", // Spanish
                "消费{0}枚六角币", // Chinese
                "Spendi {0} monete esagonali", // Italian
                "Dépenser {0} hexapièces", // French
                "헥스동전{0}개를 쓰세요.", // Korean
                "", // Portuguese
                "Потрать гексомонеты: {0} шт.", // Russian
                "Guna {0} Hex Coins"));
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

    /// Binds an enum value to a DailyTaskDBRow and returns a strictly typed reference to the DailyTaskDBRow
    public DailyTaskDBRow GetRow (rowIds in_RowID)
    {
        DailyTaskDBRow row = null;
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

    /// Binds a string value to a DailyTaskDBRow and returns a strictly typed reference to the DailyTaskDBRow
    public DailyTaskDBRow GetRow (string in_RowString)
    {
        DailyTaskDBRow row = null;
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

    /// Nested DailyTaskDB that is instantiated on demand
    private class NestedDailyTaskDB
    {
        static NestedDailyTaskDB () {}

        internal static readonly DailyTaskDB instance = new DailyTaskDB();
    }

    }
}
