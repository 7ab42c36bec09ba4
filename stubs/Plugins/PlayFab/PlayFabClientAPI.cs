// Stand-in for the PlayFab SDK's PlayFabClientAPI: each call is answered by the in-memory PlayFabServer through its
// callbacks on a later frame; calls before a login, or while the internet is unreachable, answer with an error.
using System;
using System.Collections.Generic;
using System.Linq;
using PlayFab.ClientModels;
using UnityEngine;
using Player = PlayFab.PlayFabServer.Player;
using Refusal = PlayFab.PlayFabServer.Refusal;

namespace PlayFab
{
    public static class PlayFabClientAPI
    {
        public static bool IsClientLoggedIn()
        {
            return PlayFabServer.current != null;
        }

        // ---- Logins and links

        public static void LoginWithCustomID(LoginWithCustomIDRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Login("LoginWithCustomID", PlayFabServer.customIds, request.CustomId, request.CreateAccount, resultCallback, errorCallback);
        }

        public static void LoginWithAndroidDeviceID(LoginWithAndroidDeviceIDRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Login("LoginWithAndroidDeviceID", PlayFabServer.androidDeviceIds, request.AndroidDeviceId, request.CreateAccount, resultCallback, errorCallback);
        }

        public static void LoginWithGoogleAccount(LoginWithGoogleAccountRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Login("LoginWithGoogleAccount", PlayFabServer.googleAccounts, request.ServerAuthCode, request.CreateAccount, resultCallback, errorCallback);
        }

        public static void LinkAndroidDeviceID(LinkAndroidDeviceIDRequest request, Action<LinkAndroidDeviceIDResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Call("LinkAndroidDeviceID", true, () =>
            {
                Link(PlayFabServer.androidDeviceIds, request.AndroidDeviceId, request.ForceLink, PlayFabErrorCode.LinkedDeviceAlreadyClaimed);
                return new LinkAndroidDeviceIDResult();
            }, resultCallback, errorCallback);
        }

        public static void LinkGoogleAccount(LinkGoogleAccountRequest request, Action<LinkGoogleAccountResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Call("LinkGoogleAccount", true, () =>
            {
                Link(PlayFabServer.googleAccounts, request.ServerAuthCode, request.ForceLink, PlayFabErrorCode.LinkedAccountAlreadyClaimed);
                return new LinkGoogleAccountResult();
            }, resultCallback, errorCallback);
        }

        static void Login(string api, Dictionary<string, Player> accounts, string id, bool? createAccount, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Call(api, false, () =>
            {
                if (PlayFabServer.loginRefusal != null) throw new Refusal(PlayFabErrorCode.ConnectionError, PlayFabServer.loginRefusal);
                if (string.IsNullOrEmpty(id)) throw new Refusal(PlayFabErrorCode.InvalidParams, "The login identifier is missing");
                bool created = false;
                if (!accounts.TryGetValue(id, out Player player))
                {
                    if (createAccount != true) throw new Refusal(PlayFabErrorCode.AccountNotFound, "User not found");
                    player = PlayFabServer.CreatePlayer();
                    accounts[id] = player;
                    created = true;
                }
                PlayFabServer.current = player;
                return new LoginResult { PlayFabId = player.PlayFabId, NewlyCreated = created };
            }, resultCallback, errorCallback);
        }

        static void Link(Dictionary<string, Player> accounts, string id, bool? forceLink, PlayFabErrorCode claimed)
        {
            if (string.IsNullOrEmpty(id)) throw new Refusal(PlayFabErrorCode.InvalidParams, "The identifier to link is missing");
            if (accounts.TryGetValue(id, out Player owner) && owner != PlayFabServer.current && forceLink != true)
            {
                throw new Refusal(claimed, "Already linked to another player");
            }
            accounts[id] = PlayFabServer.current;
        }

        // ---- Profile and display name

        public static void GetPlayerProfile(GetPlayerProfileRequest request, Action<GetPlayerProfileResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Call("GetPlayerProfile", true, () =>
            {
                Player player = string.IsNullOrEmpty(request.PlayFabId) ? PlayFabServer.current : PlayFabServer.FindPlayer(request.PlayFabId);
                if (player == null) throw new Refusal(PlayFabErrorCode.AccountNotFound, "User not found");
                return new GetPlayerProfileResult { PlayerProfile = new PlayerProfileModel { DisplayName = player.DisplayName } };
            }, resultCallback, errorCallback);
        }

        /// <summary>A display name is 3 to 25 characters and belongs to one player of the title.</summary>
        public static void UpdateUserTitleDisplayName(UpdateUserTitleDisplayNameRequest request, Action<UpdateUserTitleDisplayNameResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Call("UpdateUserTitleDisplayName", true, () =>
            {
                string name = request.DisplayName;
                if (name == null || name.Length < 3 || name.Length > 25)
                {
                    throw new Refusal(PlayFabErrorCode.InvalidParams, "DisplayName must be between 3 and 25 characters");
                }
                if (PlayFabServer.players.Any(p => p != PlayFabServer.current && p.DisplayName == name))
                {
                    throw new Refusal(PlayFabErrorCode.NameNotAvailable, "Name not available");
                }
                PlayFabServer.current.DisplayName = name;
                return new UpdateUserTitleDisplayNameResult();
            }, resultCallback, errorCallback);
        }

        // ---- User data

        /// <summary>Writes the given keys; a null value removes its key.</summary>
        public static void UpdateUserData(UpdateUserDataRequest request, Action<UpdateUserDataResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Call("UpdateUserData", true, () =>
            {
                if (request.Data != null)
                {
                    foreach (KeyValuePair<string, string> pair in request.Data)
                    {
                        if (pair.Value == null) PlayFabServer.current.Data.Remove(pair.Key);
                        else PlayFabServer.current.Data[pair.Key] = pair.Value;
                    }
                }
                return new UpdateUserDataResult();
            }, resultCallback, errorCallback);
        }

        public static void GetUserData(GetUserDataRequest request, Action<GetUserDataResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Call("GetUserData", true, () => new GetUserDataResult { Data = Records(PlayFabServer.current.Data, request.Keys) }, resultCallback, errorCallback);
        }

        public static void GetUserReadOnlyData(GetUserDataRequest request, Action<GetUserDataResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Call("GetUserReadOnlyData", true, () => new GetUserDataResult { Data = Records(PlayFabServer.current.ReadOnlyData, request.Keys) }, resultCallback, errorCallback);
        }

        /// <summary>The stored keys among those asked for (all of them when none are named).</summary>
        static Dictionary<string, UserDataRecord> Records(Dictionary<string, string> data, List<string> keys)
        {
            Dictionary<string, UserDataRecord> records = new Dictionary<string, UserDataRecord>();
            foreach (KeyValuePair<string, string> pair in Select(data, keys)) records[pair.Key] = new UserDataRecord { Value = pair.Value };
            return records;
        }

        static IEnumerable<KeyValuePair<string, string>> Select(Dictionary<string, string> data, List<string> keys)
        {
            if (keys == null || keys.Count == 0) return data.ToList();
            return keys.Distinct().Where(data.ContainsKey).Select(k => new KeyValuePair<string, string>(k, data[k])).ToList();
        }

        // ---- Title data, news, time

        /// <summary>The title data among the keys asked for (all of it when none are named); a key the title lacks is
        /// left out of Data, as on the service.</summary>
        public static void GetTitleData(GetTitleDataRequest request, Action<GetTitleDataResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Call("GetTitleData", true, () => new GetTitleDataResult
            {
                Data = Select(PlayFabServer.TitleData, request.Keys).ToDictionary(p => p.Key, p => p.Value)
            }, resultCallback, errorCallback);
        }

        /// <summary>The 10 latest news items, latest first.</summary>
        public static void GetTitleNews(GetTitleNewsRequest request, Action<GetTitleNewsResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Call("GetTitleNews", true, () => new GetTitleNewsResult
            {
                News = PlayFabServer.News.OrderByDescending(n => n.Timestamp).Take(10)
                    .Select(n => new TitleNewsItem { Title = n.Title, Body = n.Body, Timestamp = n.Timestamp }).ToList()
            }, resultCallback, errorCallback);
        }

        public static void GetTime(GetTimeRequest request, Action<GetTimeResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Call("GetTime", true, () => new GetTimeResult { Time = DateTime.UtcNow }, resultCallback, errorCallback);
        }

        // ---- Statistics and leaderboards

        public static void UpdatePlayerStatistics(UpdatePlayerStatisticsRequest request, Action<UpdatePlayerStatisticsResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Call("UpdatePlayerStatistics", true, () =>
            {
                if (request.Statistics == null || request.Statistics.Any(s => s == null || string.IsNullOrEmpty(s.StatisticName)))
                {
                    throw new Refusal(PlayFabErrorCode.InvalidParams, "Each statistic needs a name");
                }
                foreach (StatisticUpdate update in request.Statistics)
                {
                    PlayFabServer.current.Statistics[update.StatisticName] = new KeyValuePair<int, long>(update.Value, PlayFabServer.NextStatisticStamp());
                }
                return new UpdatePlayerStatisticsResult();
            }, resultCallback, errorCallback);
        }

        /// <summary>The player's statistics among the names asked for (all when none are named); one never set is left out.</summary>
        public static void GetPlayerStatistics(GetPlayerStatisticsRequest request, Action<GetPlayerStatisticsResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Call("GetPlayerStatistics", true, () =>
            {
                Dictionary<string, KeyValuePair<int, long>> stats = PlayFabServer.current.Statistics;
                IEnumerable<string> names = request.StatisticNames == null || request.StatisticNames.Count == 0
                    ? stats.Keys.ToList() : request.StatisticNames.Distinct().Where(stats.ContainsKey);
                return new GetPlayerStatisticsResult
                {
                    Statistics = names.Select(n => new StatisticValue { StatisticName = n, Value = stats[n].Key }).ToList()
                };
            }, resultCallback, errorCallback);
        }

        /// <summary>Every player holding the statistic, highest value first (on a tie, who reached it first), from
        /// position 0, at most MaxResultsCount (default 10) entries.</summary>
        public static void GetLeaderboard(GetLeaderboardRequest request, Action<GetLeaderboardResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Call("GetLeaderboard", true, () =>
            {
                string name = request.StatisticName;
                if (string.IsNullOrEmpty(name)) throw new Refusal(PlayFabErrorCode.InvalidParams, "StatisticName is required");
                List<Player> ranked = PlayFabServer.players.Where(p => p.Statistics.ContainsKey(name))
                    .OrderByDescending(p => p.Statistics[name].Key).ThenBy(p => p.Statistics[name].Value).ToList();
                List<PlayerLeaderboardEntry> entries = new List<PlayerLeaderboardEntry>();
                for (int i = 0; i < ranked.Count && i < (request.MaxResultsCount ?? 10); i++)
                {
                    entries.Add(new PlayerLeaderboardEntry
                    {
                        PlayFabId = ranked[i].PlayFabId,
                        DisplayName = ranked[i].DisplayName,
                        StatValue = ranked[i].Statistics[name].Key,
                        Position = i
                    });
                }
                return new GetLeaderboardResult { Leaderboard = entries };
            }, resultCallback, errorCallback);
        }

        // ---- Inventory

        public static void GetUserInventory(GetUserInventoryRequest request, Action<GetUserInventoryResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            // customData is ignored, so it never comes back with the result, whereas the SDK
            // copies it onto the result's CustomData.
            Call("GetUserInventory", true, () => new GetUserInventoryResult
            {
                Inventory = PlayFabServer.current.Inventory.Select(i => new ItemInstance
                {
                    ItemId = i.ItemId,
                    ItemInstanceId = i.ItemInstanceId,
                    ItemClass = i.ItemClass,
                    RemainingUses = i.RemainingUses
                }).ToList()
            }, resultCallback, errorCallback);
        }

        /// <summary>Takes uses off a consumable item; the item leaves the inventory at 0 uses.</summary>
        public static void ConsumeItem(ConsumeItemRequest request, Action<ConsumeItemResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Call("ConsumeItem", true, () =>
            {
                List<ItemInstance> inventory = PlayFabServer.current.Inventory;
                ItemInstance item = inventory.Find(i => i.ItemInstanceId == request.ItemInstanceId);
                if (item == null) throw new Refusal(PlayFabErrorCode.ItemNotFound, "Item not found");
                if (request.ConsumeCount <= 0 || item.RemainingUses == null || item.RemainingUses < request.ConsumeCount)
                {
                    throw new Refusal(PlayFabErrorCode.NoRemainingUses, "Not enough uses left");
                }
                item.RemainingUses -= request.ConsumeCount;
                if (item.RemainingUses == 0) inventory.Remove(item);
                return new ConsumeItemResult();
            }, resultCallback, errorCallback);
        }

        /// <summary>Opens a container of the inventory: one use of it goes, and the catalog's contents of the container
        /// come into the inventory.</summary>
        public static void UnlockContainerItem(UnlockContainerItemRequest request, Action<UnlockContainerItemResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Call("UnlockContainerItem", true, () =>
            {
                Player player = PlayFabServer.current;
                ItemInstance container = player.Inventory.Find(i => i.ItemId == request.ContainerItemId);
                CatalogItem info = PlayFabServer.Catalog.Find(c => c.ItemId == request.ContainerItemId);
                if (container == null || info == null || info.Container == null)
                {
                    throw new Refusal(PlayFabErrorCode.ItemNotFound, "No container " + request.ContainerItemId + " in the inventory");
                }
                List<string> contents = info.Container.ItemContents ?? new List<string>();
                string missing = contents.FirstOrDefault(id => !PlayFabServer.Catalog.Any(c => c.ItemId == id));
                if (missing != null) throw new Refusal(PlayFabErrorCode.ItemNotFound, "Item " + missing + " is not in the catalog");

                if (container.RemainingUses > 1) container.RemainingUses--;
                else player.Inventory.Remove(container);
                foreach (string id in contents) PlayFabServer.Grant(player, id);
                return new UnlockContainerItemResult();
            }, resultCallback, errorCallback);
        }

        // ---- Receipt validation: no store signs a receipt on this machine, so none can be verified and every
        // purchase answers unpaid.

        public static void ValidateGooglePlayPurchase(ValidateGooglePlayPurchaseRequest request, Action<ValidateGooglePlayPurchaseResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Call<ValidateGooglePlayPurchaseResult>("ValidateGooglePlayPurchase", true, () =>
            {
                throw new Refusal(PlayFabErrorCode.InvalidReceipt, "Receipt is not valid: its signature cannot be verified");
            }, resultCallback, errorCallback);
        }

        public static void ValidateIOSReceipt(ValidateIOSReceiptRequest request, Action<ValidateIOSReceiptResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Call<ValidateIOSReceiptResult>("ValidateIOSReceipt", true, () =>
            {
                throw new Refusal(PlayFabErrorCode.InvalidReceipt, "Receipt is not valid: the App Store cannot be asked");
            }, resultCallback, errorCallback);
        }

        // ---- Push and cloud script

        /// <summary>Accepted and dropped: no push leaves this machine.</summary>
        public static void AndroidDevicePushNotificationRegistration(AndroidDevicePushNotificationRegistrationRequest request, Action<AndroidDevicePushNotificationRegistrationResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Call("AndroidDevicePushNotificationRegistration", true, () =>
            {
                if (string.IsNullOrEmpty(request.DeviceToken)) throw new Refusal(PlayFabErrorCode.InvalidParams, "DeviceToken is required");
                return new AndroidDevicePushNotificationRegistrationResult();
            }, resultCallback, errorCallback);
        }

        /// <summary>Every cloud script function answers success with no result.</summary>
        public static void ExecuteCloudScript(ExecuteCloudScriptRequest request, Action<ExecuteCloudScriptResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            // customData and extraHeaders are ignored: no header is sent and the result's
            // CustomData stays unset, whereas the SDK sends the extra headers and copies
            // customData onto the result.
            Call("ExecuteCloudScript", true, () => new ExecuteCloudScriptResult(), resultCallback, errorCallback);
        }

        // ---- Delivery

        /// <summary>Sends a call: the reachability and session are checked now, the server does the work and the answer
        /// reaches the callbacks on a later frame.</summary>
        static void Call<TResult>(string api, bool needsLogin, Func<TResult> work, Action<TResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            string endpoint = "/Client/" + api;
            PlayFabError refused = null;
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                refused = new PlayFabError(endpoint, PlayFabErrorCode.ConnectionError, "Cannot resolve destination host");
            }
            else if (needsLogin && !IsClientLoggedIn())
            {
                // Without a login this stub answers through errorCallback on a later frame with
                // NotAuthenticated; the SDK's client methods instead throw a PlayFabException with
                // code NotLoggedIn during the call itself.
                refused = new PlayFabError(endpoint, PlayFabErrorCode.NotAuthenticated, "Must be logged in to call this method");
            }

            PlayFabHttp.Send(() =>
            {
                if (refused == null)
                {
                    TResult result;
                    try { result = work(); }
                    catch (Refusal r) { refused = new PlayFabError(endpoint, r.code, r.Message); result = default(TResult); }
                    if (refused == null)
                    {
                        if (resultCallback != null) resultCallback(result);
                        return;
                    }
                }
                if (errorCallback != null) errorCallback(refused);
            });
        }
    }
}
