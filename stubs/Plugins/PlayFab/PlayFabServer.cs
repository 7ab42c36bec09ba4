// Stand-in for the PlayFab service itself (the stand-in's own class, not the SDK's): players, their data, statistics and
// inventory kept in memory, and the title data, catalog and news read from the file that PLAYFAB_TITLE_DATA names
// (unset: TitleData.json beside this file, the keys the game reads at start with every event off).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PlayFab.ClientModels;
using UnityEngine;

namespace PlayFab
{
    public static class PlayFabServer
    {
        /// <summary>Environment variable holding the path of the title file:
        /// {"TitleData":{"key":"value"}, "Catalog":[CatalogItem...], "News":[{"Title","Body","Timestamp"}...],
        /// "NewPlayerGrants":["itemId"...] (catalog items put into each new player's inventory, as a title's player-created rule does),
        /// "NewPlayerReadOnlyData":{"key":"value"} (each new player's read-only data, as such a rule sets it),
        /// "Players":[{"DisplayName","Statistics":{"name":value}}...] (other players already on the service)}.
        /// A TitleData value or a news Body may also be written as a JSON object; it is kept as its JSON text.</summary>
        public const string TitleDataVariable = "PLAYFAB_TITLE_DATA";
        /// <summary>The title file used when the variable is unset.</summary>
        static readonly string DefaultTitleFile = Path.Combine(AppContext.BaseDirectory, "PlayFab", "TitleData.json");

        internal class Player
        {
            public string PlayFabId;
            public string DisplayName;
            public readonly Dictionary<string, string> Data = new Dictionary<string, string>();
            public readonly Dictionary<string, string> ReadOnlyData = new Dictionary<string, string>();
            /// <summary>Statistic name → value and the update count when it was set (earlier ranks first on ties).</summary>
            public readonly Dictionary<string, KeyValuePair<int, long>> Statistics = new Dictionary<string, KeyValuePair<int, long>>();
            public readonly List<ItemInstance> Inventory = new List<ItemInstance>();
        }

        /// <summary>Thrown by a server operation to answer the call with an error.</summary>
        internal class Refusal : Exception
        {
            public readonly PlayFabErrorCode code;
            public Refusal(PlayFabErrorCode code, string message) : base(message) { this.code = code; }
        }

        class TitleFile
        {
            public Dictionary<string, JToken> TitleData;
            public List<CatalogItem> Catalog;
            public List<NewsEntry> News;
            public List<string> NewPlayerGrants;
            public Dictionary<string, string> NewPlayerReadOnlyData;
            public List<OtherPlayer> Players;
        }

        class OtherPlayer
        {
            public string DisplayName;
            public Dictionary<string, int> Statistics;
        }

        class NewsEntry
        {
            public string Title;
            public JToken Body;
            public DateTime Timestamp;
        }

        /// <summary>When set, the service refuses every login with this message (an outage); set only by tests.</summary>
        public static string loginRefusal;

        internal static readonly List<Player> players = new List<Player>();
        internal static readonly Dictionary<string, Player> customIds = new Dictionary<string, Player>();
        internal static readonly Dictionary<string, Player> androidDeviceIds = new Dictionary<string, Player>();
        internal static readonly Dictionary<string, Player> googleAccounts = new Dictionary<string, Player>();
        /// <summary>The player of the client's session; null before a login.</summary>
        internal static Player current;
        static ulong idCount;
        static long statisticUpdates;

        static Dictionary<string, string> titleData;
        static List<CatalogItem> catalog;
        static List<TitleNewsItem> news;
        static List<string> newPlayerGrants;
        static Dictionary<string, string> newPlayerReadOnlyData;

        /// <summary>Forgets every player and the client's session, drops the answers not yet delivered, and reads the
        /// title file again.</summary>
        public static void Reset()
        {
            loginRefusal = null;
            players.Clear();
            customIds.Clear();
            androidDeviceIds.Clear();
            googleAccounts.Clear();
            current = null;
            idCount = 0;
            statisticUpdates = 0;
            titleData = null;
            catalog = null;
            news = null;
            PlayFabHttp.Clear();
        }

        /// <summary>Puts items of the catalog into a player's inventory, as the service's server API does (the mail the
        /// game reads); nothing in the game's client calls does this.</summary>
        public static void GrantItemsToUser(string playFabId, params string[] itemIds)
        {
            Player player = FindPlayer(playFabId);
            if (player == null) throw new ArgumentException("No player " + playFabId);
            foreach (string itemId in itemIds) Grant(player, itemId);
        }

        /// <summary>Sets a player's read-only data, as the service's server API does (the game only reads it).</summary>
        public static void UpdateUserReadOnlyData(string playFabId, string key, string value)
        {
            Player player = FindPlayer(playFabId);
            if (player == null) throw new ArgumentException("No player " + playFabId);
            if (value == null) player.ReadOnlyData.Remove(key); else player.ReadOnlyData[key] = value;
        }

        internal static string NewId()
        {
            idCount++;
            return (idCount * 0x9E3779B97F4A7C15UL).ToString("X16");
        }

        internal static Player CreatePlayer()
        {
            Player player = new Player { PlayFabId = NewId() };
            players.Add(player);
            Load();
            foreach (string itemId in newPlayerGrants) Grant(player, itemId);
            foreach (KeyValuePair<string, string> pair in newPlayerReadOnlyData) player.ReadOnlyData[pair.Key] = pair.Value;
            return player;
        }

        internal static Player FindPlayer(string playFabId)
        {
            return players.Find(p => p.PlayFabId == playFabId);
        }

        internal static long NextStatisticStamp()
        {
            return ++statisticUpdates;
        }

        internal static Dictionary<string, string> TitleData { get { Load(); return titleData; } }
        internal static List<CatalogItem> Catalog { get { Load(); return catalog; } }
        internal static List<TitleNewsItem> News { get { Load(); return news; } }

        internal static ItemInstance Grant(Player player, string itemId)
        {
            CatalogItem item = Catalog.Find(c => c.ItemId == itemId);
            if (item == null) throw new Refusal(PlayFabErrorCode.ItemNotFound, "Item " + itemId + " is not in the catalog");
            ItemInstance instance = new ItemInstance
            {
                ItemId = item.ItemId,
                ItemInstanceId = NewId(),
                ItemClass = item.ItemClass,
                RemainingUses = item.Consumable != null ? item.Consumable.UsageCount : null
            };
            player.Inventory.Add(instance);
            return instance;
        }

        static void Load()
        {
            if (titleData != null) return;
            titleData = new Dictionary<string, string>();
            catalog = new List<CatalogItem>();
            news = new List<TitleNewsItem>();
            newPlayerGrants = new List<string>();
            newPlayerReadOnlyData = new Dictionary<string, string>();

            string path = Environment.GetEnvironmentVariable(TitleDataVariable);
            if (string.IsNullOrEmpty(path)) path = DefaultTitleFile;
            if (!File.Exists(path))
            {
                Debug.LogWarning("PlayFab title file not found: " + path);
                return;
            }

            TitleFile file;
            try
            {
                file = JsonConvert.DeserializeObject<TitleFile>(File.ReadAllText(path), new JsonSerializerSettings
                {
                    DateParseHandling = DateParseHandling.None,
                    DateTimeZoneHandling = DateTimeZoneHandling.Utc
                });
            }
            catch (Exception e)
            {
                Debug.LogError("PlayFab title file unreadable: " + path + ": " + e.Message);
                return;
            }
            if (file == null) return;

            if (file.TitleData != null)
            {
                foreach (KeyValuePair<string, JToken> pair in file.TitleData) titleData[pair.Key] = Text(pair.Value);
            }
            if (file.Catalog != null) catalog.AddRange(file.Catalog.Where(c => c != null));
            if (file.NewPlayerGrants != null) newPlayerGrants.AddRange(file.NewPlayerGrants);
            if (file.NewPlayerReadOnlyData != null) newPlayerReadOnlyData = file.NewPlayerReadOnlyData;
            foreach (OtherPlayer other in file.Players ?? new List<OtherPlayer>())
            {
                Player player = new Player { PlayFabId = NewId(), DisplayName = other.DisplayName };
                players.Add(player);
                foreach (KeyValuePair<string, int> stat in other.Statistics ?? new Dictionary<string, int>())
                {
                    player.Statistics[stat.Key] = new KeyValuePair<int, long>(stat.Value, NextStatisticStamp());
                }
            }
            if (file.News != null)
            {
                foreach (NewsEntry entry in file.News.Where(n => n != null))
                {
                    news.Add(new TitleNewsItem { Title = entry.Title, Body = Text(entry.Body), Timestamp = entry.Timestamp });
                }
            }
        }

        static string Text(JToken token)
        {
            if (token == null || token.Type == JTokenType.Null) return null;
            if (token.Type == JTokenType.String) return (string)token;
            return token.ToString(Formatting.None);
        }
    }
}
