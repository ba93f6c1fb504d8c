// Stand-in for the Facebook SDK (Facebook.Unity) and its SelbeRix wrapper (SelbeRix.Facebook):
// log-in succeeds at once as one local user, whose cloud data is kept in a file in the persistent
// data folder in the shape the sync controller parses: {"response":{"<user id>":{"topLevel":"12"}}}.
// Invites answer sent. Nothing leaves the machine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using Facebook.Unity;
using SelbeRix.Utils;
using UnityEngine;

namespace Facebook.Unity
{
    /// <summary>
    /// Unlike the Facebook SDK, which constrains T to IResult, this delegate accepts any type.
    /// </summary>
    public delegate void FacebookDelegate<T>(T result);

    /// <summary>
    /// Empty in this stub, whereas the SDK's ILoginResult carries members such as AccessToken.
    /// </summary>
    public interface ILoginResult
    {
    }

    /// <summary>
    /// The SDK's IAppRequestResult exposes RequestID and To, but this stub declares neither, so
    /// they are readable only on the private AppRequestResult.
    /// </summary>
    public interface IAppRequestResult
    {
    }
}

namespace SelbeRix.Facebook
{
    public static class FacebookService
    {
        /// <summary>The one local user every log-in signs in as.</summary>
        public const string LocalUserId = "100000000000001";

        private class LoginResult : ILoginResult
        {
        }

        private class AppRequestResult : IAppRequestResult
        {
            public string RequestID { get; set; }
            public IEnumerable<string> To { get; set; }
        }

        // The log-in outlives a restart, as the SDK's cached access token does.
        private static string SessionPath { get { return Path.Combine(Application.persistentDataPath, "fb_session.txt"); } }
        private static string CloudPath { get { return Path.Combine(Application.persistentDataPath, "fb_cloud.json"); } }

        public static void Init(Action onInited)
        {
            Debugger.LogD("fb", "Init, logged in: " + IsLoggedIn());
            if (onInited != null)
            {
                onInited();
            }
        }

        public static bool IsLoggedIn()
        {
            return File.Exists(SessionPath);
        }

        public static bool IsBusying()
        {
            return false;
        }

        public static void LogIn(FacebookDelegate<ILoginResult> callback)
        {
            File.WriteAllText(SessionPath, LocalUserId);
            Debugger.LogD("fb", "LogIn as " + LocalUserId);
            if (callback != null)
            {
                callback(new LoginResult());
            }
        }

        public static string GetUserId()
        {
            return IsLoggedIn() ? LocalUserId : string.Empty;
        }

        /// <summary>Hands back the whole cloud file: {"response":{"<user id>":{field: value}}}.</summary>
        public static void GetUserAllFBData(string userId, Action<string> callback)
        {
            string json = JsonSerializer.Serialize(ReadCloud());
            Debugger.LogD("fb", "GetUserAllFBData " + userId + ": " + json);
            if (callback != null)
            {
                callback(json);
            }
        }

        public static void SetUserFBData(string userId, Dictionary<string, string> fields, Action<bool> callback)
        {
            var cloud = ReadCloud();
            if (!cloud["response"].ContainsKey(userId))
            {
                cloud["response"][userId] = new Dictionary<string, string>();
            }
            foreach (var pair in fields)
            {
                cloud["response"][userId][pair.Key] = pair.Value;
            }
            File.WriteAllText(CloudPath, JsonSerializer.Serialize(cloud));
            Debugger.LogD("fb", "SetUserFBData " + userId + ": " + JsonSerializer.Serialize(fields));
            if (callback != null)
            {
                callback(true);
            }
        }

        public static void SetUserFBDataLarge(string userId, Dictionary<string, int> fields, Action<bool> callback)
        {
            var values = new Dictionary<string, string>();
            foreach (var pair in fields)
            {
                values[pair.Key] = pair.Value.ToString();
            }
            SetUserFBData(userId, values, callback);
        }

        public static void InviteFriends(string title, string message, string[] users, FacebookDelegate<IAppRequestResult> callback)
        {
            Debugger.LogD("fb", "InviteFriends \"" + title + "\" \"" + message + "\" to " + (users == null ? "" : string.Join(",", users)) + ": sent");
            if (callback != null)
            {
                callback(new AppRequestResult { RequestID = Guid.NewGuid().ToString("N"), To = users ?? new string[0] });
            }
        }

        private static Dictionary<string, Dictionary<string, Dictionary<string, string>>> ReadCloud()
        {
            if (!File.Exists(CloudPath))
            {
                return new Dictionary<string, Dictionary<string, Dictionary<string, string>>> { { "response", new Dictionary<string, Dictionary<string, string>>() } };
            }
            return JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, Dictionary<string, string>>>>(File.ReadAllText(CloudPath));
        }
    }
}
