// Stand-in for the PlayFab SDK's settings, error type, JSON wrapper and shared model bases.
using System;
using System.Security.Cryptography;
using System.Text;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace PlayFab
{
    public static class PlayFabSettings
    {
        /// <summary>This machine's id, stable from run to run, as a device's id is (16 hex digits, like an Android id).</summary>
        public static string DeviceUniqueIdentifier
        {
            get
            {
                byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                return Convert.ToHexString(hash, 0, 8).ToLowerInvariant();
            }
        }
    }

    /// <summary>The error codes the in-memory server answers with.</summary>
    public enum PlayFabErrorCode
    {
        ConnectionError,
        NotAuthenticated,
        InvalidParams,
        AccountNotFound,
        LinkedDeviceAlreadyClaimed,
        LinkedAccountAlreadyClaimed,
        NameNotAvailable,
        ItemNotFound,
        NoRemainingUses,
        InvalidReceipt
    }

    public class PlayFabError
    {
        public string ApiEndpoint;
        public PlayFabErrorCode Error;
        public string ErrorMessage;
        public Dictionary<string, List<string>> ErrorDetails;

        public PlayFabError(string apiEndpoint, PlayFabErrorCode error, string errorMessage)
        {
            ApiEndpoint = apiEndpoint;
            Error = error;
            ErrorMessage = errorMessage;
        }

        public string GenerateErrorReport()
        {
            return string.Format("{0}: {1} ({2})", ApiEndpoint, ErrorMessage, Error);
        }
    }
}

namespace PlayFab.Json
{
    /// <summary>The SDK's JSON entry, handing on to Newtonsoft.Json.</summary>
    public static class JsonWrapper
    {
        public static string SerializeObject(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }
    }
}

namespace PlayFab.SharedModels
{
    public class PlayFabRequestCommon { }

    public class PlayFabResultCommon { }
}

namespace PlayFab.DataModels
{
    /// <summary>Imported by the game (DominationEventManager.cs) with no type used; present so the namespace exists.</summary>
    public class EntityKey { }
}
