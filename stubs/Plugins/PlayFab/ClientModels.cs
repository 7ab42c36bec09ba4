// Stand-in for the PlayFab SDK's client request/result models (PlayFab.ClientModels): the fields the game sets and reads.
using System;
using System.Collections.Generic;
using PlayFab.SharedModels;

namespace PlayFab.ClientModels
{
    // ---- Logins and links (TitleId is taken and not checked: the in-memory server has one title)
    public class LoginWithCustomIDRequest : PlayFabRequestCommon
    {
        public bool? CreateAccount;
        public string CustomId;
        public string TitleId;
    }

    public class LoginWithAndroidDeviceIDRequest : PlayFabRequestCommon
    {
        public bool? CreateAccount;
        public string AndroidDeviceId;
        public string TitleId;
    }

    public class LoginWithGoogleAccountRequest : PlayFabRequestCommon
    {
        public bool? CreateAccount;
        public string ServerAuthCode;
        public string TitleId;
    }

    /// <summary>
    /// Carries only PlayFabId and NewlyCreated, unlike the SDK's LoginResult, which also holds
    /// SessionTicket, EntityToken and LastLoginTime.
    /// </summary>
    public class LoginResult : PlayFabResultCommon
    {
        public string PlayFabId;
        public bool NewlyCreated;
    }

    public class LinkAndroidDeviceIDRequest : PlayFabRequestCommon
    {
        public string AndroidDeviceId;
        public bool? ForceLink;
    }

    public class LinkAndroidDeviceIDResult : PlayFabResultCommon { }

    public class LinkGoogleAccountRequest : PlayFabRequestCommon
    {
        public string ServerAuthCode;
        public bool? ForceLink;
    }

    public class LinkGoogleAccountResult : PlayFabResultCommon { }

    // ---- Profile and display name
    public class GetPlayerProfileRequest : PlayFabRequestCommon
    {
        public string PlayFabId;
    }

    public class GetPlayerProfileResult : PlayFabResultCommon
    {
        public PlayerProfileModel PlayerProfile;
    }

    public class PlayerProfileModel
    {
        public string DisplayName;
    }

    public class UpdateUserTitleDisplayNameRequest : PlayFabRequestCommon
    {
        public string DisplayName;
    }

    /// <summary>
    /// Empty in this stub, unlike the SDK's result, which returns the DisplayName that was set.
    /// </summary>
    public class UpdateUserTitleDisplayNameResult : PlayFabResultCommon { }

    // ---- User data (GetUserDataRequest also serves GetUserReadOnlyData, as in the SDK)
    public class UpdateUserDataRequest : PlayFabRequestCommon
    {
        public Dictionary<string, string> Data;
    }

    public class UpdateUserDataResult : PlayFabResultCommon { }

    public class GetUserDataRequest : PlayFabRequestCommon
    {
        public List<string> Keys;
    }

    public class GetUserDataResult : PlayFabResultCommon
    {
        public Dictionary<string, UserDataRecord> Data;
    }

    public class UserDataRecord
    {
        public string Value;
    }

    // ---- Title data, news, time
    public class GetTitleDataRequest : PlayFabRequestCommon
    {
        public List<string> Keys;
    }

    public class GetTitleDataResult : PlayFabResultCommon
    {
        public Dictionary<string, string> Data;
    }

    public class GetTitleNewsRequest : PlayFabRequestCommon { }

    public class GetTitleNewsResult : PlayFabResultCommon
    {
        public List<TitleNewsItem> News;
    }

    public class TitleNewsItem
    {
        public string Title;
        public string Body;
        /// <summary>Publish time, UTC.</summary>
        public DateTime Timestamp;
    }

    public class GetTimeRequest : PlayFabRequestCommon { }

    public class GetTimeResult : PlayFabResultCommon
    {
        /// <summary>Server time, UTC.</summary>
        public DateTime Time;
    }

    // ---- Statistics and leaderboards
    public class UpdatePlayerStatisticsRequest : PlayFabRequestCommon
    {
        public List<StatisticUpdate> Statistics;
    }

    public class StatisticUpdate
    {
        public string StatisticName;
        public int Value;
    }

    public class UpdatePlayerStatisticsResult : PlayFabResultCommon { }

    public class GetPlayerStatisticsRequest : PlayFabRequestCommon
    {
        public List<string> StatisticNames;
    }

    public class GetPlayerStatisticsResult : PlayFabResultCommon
    {
        public List<StatisticValue> Statistics;
    }

    public class StatisticValue
    {
        public string StatisticName;
        public int Value;
    }

    /// <summary>
    /// Has no StartPosition, so a leaderboard always starts at position 0; the SDK's request
    /// requires one.
    /// </summary>
    public class GetLeaderboardRequest : PlayFabRequestCommon
    {
        public string StatisticName;
        /// <summary>Default 10, as on the service.</summary>
        public int? MaxResultsCount;
        /// <summary>Taken and not checked: the in-memory server keeps one version of each statistic.</summary>
        public int? Version;
    }

    public class GetLeaderboardResult : PlayFabResultCommon
    {
        public List<PlayerLeaderboardEntry> Leaderboard;
    }

    public class PlayerLeaderboardEntry
    {
        public string PlayFabId;
        public string DisplayName;
        public int StatValue;
        /// <summary>Rank from 0, highest value first.</summary>
        public int Position;
    }

    // ---- Inventory and catalog
    public class GetUserInventoryRequest : PlayFabRequestCommon { }

    /// <summary>
    /// Has no currency balances, unlike the SDK's GetUserInventoryResult, which also holds
    /// VirtualCurrency and VirtualCurrencyRechargeTimes.
    /// </summary>
    public class GetUserInventoryResult : PlayFabResultCommon
    {
        public List<ItemInstance> Inventory;
    }

    public class ItemInstance
    {
        public string ItemId;
        public string ItemInstanceId;
        public string ItemClass;
        /// <summary>Uses left of a consumable item; null for a durable one.</summary>
        public int? RemainingUses;
    }

    public class ConsumeItemRequest : PlayFabRequestCommon
    {
        public string ItemInstanceId;
        public int ConsumeCount;
    }

    /// <summary>
    /// Empty in this stub, unlike the SDK's ConsumeItemResult, which returns the ItemInstanceId and
    /// its RemainingUses.
    /// </summary>
    public class ConsumeItemResult : PlayFabResultCommon { }

    public class UnlockContainerItemRequest : PlayFabRequestCommon
    {
        /// <summary>Taken and not checked: the title data file holds the one catalog.</summary>
        public string CatalogVersion;
        public string ContainerItemId;
    }

    /// <summary>
    /// Empty in this stub, unlike the SDK's UnlockContainerItemResult, which lists the GrantedItems
    /// and the unlocked container's instance id.
    /// </summary>
    public class UnlockContainerItemResult : PlayFabResultCommon { }

    public class CatalogItem
    {
        public string ItemId;
        public string ItemClass;
        public CatalogItemConsumableInfo Consumable;
        public CatalogItemContainerInfo Container;
    }

    public class CatalogItemConsumableInfo
    {
        public int? UsageCount;
    }

    public class CatalogItemContainerInfo
    {
        /// <summary>Catalog item ids granted when the container is opened.</summary>
        public List<string> ItemContents;
    }

    // ---- Receipt validation
    public class ValidateGooglePlayPurchaseRequest : PlayFabRequestCommon
    {
        public string CatalogVersion;
        public string CurrencyCode;
        public uint? PurchasePrice;
        public string ReceiptJson;
        public string Signature;
    }

    public class ValidateGooglePlayPurchaseResult : PlayFabResultCommon { }

    public class ValidateIOSReceiptRequest : PlayFabRequestCommon
    {
        public string CatalogVersion;
        public string CurrencyCode;
        public int PurchasePrice;
        public string ReceiptData;
    }

    public class ValidateIOSReceiptResult : PlayFabResultCommon { }

    // ---- Push and cloud script
    public class AndroidDevicePushNotificationRegistrationRequest : PlayFabRequestCommon
    {
        public string DeviceToken;
        public bool? SendPushNotificationConfirmation;
        public string ConfirmationMessage;
    }

    public class AndroidDevicePushNotificationRegistrationResult : PlayFabResultCommon { }

    public class ExecuteCloudScriptRequest : PlayFabRequestCommon
    {
        public string FunctionName;
        public object FunctionParameter;
        public bool? GeneratePlayStreamEvent;
    }

    public class ExecuteCloudScriptResult : PlayFabResultCommon
    {
        public object FunctionResult;
    }
}
