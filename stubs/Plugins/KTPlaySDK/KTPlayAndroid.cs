// Stands in for the KTPlay SDK's Android layer (KTPlayAndroid, KTAccountManagerAndroid) that the wrappers in src/KT*.cs call.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The service on this device: always available; the community, deep links and notifications it is asked to show are
/// recorded in <see cref="shownViews"/> instead of being drawn. The one-string callbacks of the wrapper classes arrive as
/// <see cref="Delegate"/>, since each wrapper declares its own Callback type.
/// </summary>
public static class KTPlayAndroid
{
	/// <summary>The Java adapter the analytics and leaderboard wrappers call; the engine's Java bridge drops the calls.</summary>
	public static readonly AndroidJavaClass joKTPlayAdapter = new AndroidJavaClass("KTPlayAdapter");

	/// <summary>What the service was asked to show, in order: "community", "deeplink:&lt;id&gt;", "interstitial:&lt;id&gt;".</summary>
	public static readonly List<string> shownViews = new List<string>();

	public static void Init() { }
	public static void startWithAppKey(string appKey, string appSecret) { }
	public static void HanldeApplicationPause(bool pauseStatus) { }

	// Views close as soon as they are recorded, and nothing new happens in the community, so these events never come.
	public static void SetViewDidAppearCallback(MonoBehaviour obj, Delegate callbackMethod) { }
	public static void SetViewDidDisappearCallback(MonoBehaviour obj, Delegate callbackMethod) { }
	public static void SetOnSoundStartCallback(MonoBehaviour obj, Delegate callbackMethod) { }
	public static void SetOnSoundStopCallback(MonoBehaviour obj, Delegate callbackMethod) { }
	public static void SetDidDispatchRewardsCallback(MonoBehaviour obj, Delegate callbackMethod) { }
	public static void SetActivityStatusChangedCallback(MonoBehaviour obj, Delegate callbackMethod) { }
	public static void SetAvailabilityChangedCallback(MonoBehaviour obj, Delegate callbackMethod) { }
	public static void SetDeepLinkCallback(MonoBehaviour obj, Delegate callbackMethod) { }

	public static void Show() { shownViews.Add("community"); }
	public static void Dismiss() { }
	public static bool IsEnabled() { return true; }
	public static bool IsShowing() { return false; }
	public static void OpenDeepLink(string deepLinkId) { shownViews.Add("deeplink:" + deepLinkId); }

	/// <summary>No notification ever waits on the server; showing one records it and reports it finished.</summary>
	public static void requestInterstitialNotification(string identifier) { }
	public static bool hasInterstitialNotification(string identifier) { return false; }
	public static void showInterstitialNotification(MonoBehaviour obj, Delegate callbackMethod, string identifier)
	{
		shownViews.Add("interstitial:" + identifier);
		if (callbackMethod != null)
			callbackMethod.DynamicInvoke(JsonConvert.SerializeObject(new { identifier = identifier, finished = true }));
	}

	public static void ShareImageToKT(string imagePath, string title, string description) { shownViews.Add("share:" + imagePath); }
	public static void ShareVideoToKT(string videoPath, string title, string description) { shownViews.Add("share:" + videoPath); }
	public static void SetNotificationEnabled(bool enabled) { }
	public static bool SetLanguage(string preferredLanguage, string alternateLanguage) { return true; }
}

/// <summary>
/// The account on this device: one local KTPlay account with a stable id and nickname, kept with its signed-in state in a
/// file under persistentDataPath (as the SDK keeps it outside the game's PlayerPrefs). Signing in always succeeds.
/// Results reach the wrappers' one-string callbacks as JSON: {"success":true,"user":{...}} or {"success":false,"error":{...}}.
/// </summary>
public static class KTAccountManagerAndroid
{
	class Account
	{
		public string userId;
		public string nickname;
		public bool loggedIn;
	}

	static Account account;
	static string accountPath;

	static Account Local
	{
		get
		{
			string path = Path.Combine(Application.persistentDataPath, "KTPlayAccount.json");
			if (account == null || accountPath != path)
			{
				accountPath = path;
				account = File.Exists(path) ? JsonConvert.DeserializeObject<Account>(File.ReadAllText(path)) : null;
				if (account == null)
				{
					string id = Guid.NewGuid().ToString("N").Substring(0, 12);
					account = new Account { userId = id, nickname = "Player" + id.Substring(0, 6) };
					Save();
				}
			}
			return account;
		}
	}

	static void Save() { File.WriteAllText(accountPath, JsonConvert.SerializeObject(account)); }

	static KTUser User() { return new KTUser(Local.userId, Local.nickname); }

	internal static KTUser LogIn()
	{
		Local.loggedIn = true;
		Save();
		return User();
	}

	/// <summary>Renames the signed-in account; false when nobody is signed in.</summary>
	internal static bool Rename(string nickname)
	{
		if (!Local.loggedIn) return false;
		if (!string.IsNullOrEmpty(nickname)) account.nickname = nickname;
		Save();
		return true;
	}

	static void Report(Delegate callbackMethod, bool success, KTError error)
	{
		if (callbackMethod == null) return;
		string json = success
			? JsonConvert.SerializeObject(new { success = true, user = User() })
			: JsonConvert.SerializeObject(new { success = false, error = error });
		callbackMethod.DynamicInvoke(json);
	}

	static KTError NotLoggedIn() { return new KTError("Not logged in"); }

	/// <summary>The status changes only through the calls below, whose own callbacks report it, so this one is never called.</summary>
	public static void SetLoginStatusChangeCallback(MonoBehaviour obj, Delegate callbackMethod) { }

	public static void UserProfile(string userId, MonoBehaviour obj, Delegate callbackMethod)
	{
		Report(callbackMethod, userId == Local.userId, userId == Local.userId ? null : new KTError("No such user: " + userId));
	}

	public static void ShowLoginView(bool closeable, MonoBehaviour obj, Delegate callbackMethod)
	{
		LogIn();
		Report(callbackMethod, true, null);
	}

	public static void loginWithGameUser(string gameUserId, MonoBehaviour obj, Delegate callbackMethod)
	{
		LogIn();
		Report(callbackMethod, true, null);
	}

	public static void Logout()
	{
		Local.loggedIn = false;
		Save();
	}

	public static bool IsLoggedIn() { return Local.loggedIn; }

	public static KTUser CurrentAccount() { return Local.loggedIn ? User() : null; }

	public static void UpdateProfile(string nickname, string avatarPath, int gender, MonoBehaviour obj, Delegate callbackMethod)
	{
		bool ok = Rename(nickname);
		Report(callbackMethod, ok, ok ? null : NotLoggedIn());
	}

	public static void setUserProfileLocks(int properties) { }
}
