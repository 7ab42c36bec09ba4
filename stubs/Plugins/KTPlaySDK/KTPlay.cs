// Stands in for the KTPlay SDK's game-facing classes (KTPlay, KTAccountManager, KTUser, KTError, KTAgeRange), over the Android stand-in.
using System;

/// <summary>The community service: always enabled; what it is asked to show is recorded in KTPlayAndroid.shownViews.</summary>
public static class KTPlay
{
	public delegate void KTActivityStatusChangedDelegate(bool hasNewActivity);

	public static bool IsEnabled() { return KTPlayAndroid.IsEnabled(); }
	public static void Show() { KTPlayAndroid.Show(); }
	public static void OpenDeepLink(string deepLinkId) { KTPlayAndroid.OpenDeepLink(deepLinkId); }

	/// <summary>Nothing new ever happens in a community with no server, so the delegate is never called.</summary>
	public static void SetActivityStatusChangedDelegate(KTActivityStatusChangedDelegate statusChanged) { }
}

/// <summary>The account: signing in always succeeds with the device's local account; answers come back at once.</summary>
public static class KTAccountManager
{
	public delegate void KTLoginDelegate(KTUser user, KTError error);
	public delegate void KTUpdateProfileDelegate(bool isSuccess, KTUser user, KTError error);

	public static bool isLoggedIn() { return KTAccountManagerAndroid.IsLoggedIn(); }

	/// <summary>The signed-in account, or null.</summary>
	public static KTUser CurrentAccount() { return KTAccountManagerAndroid.CurrentAccount(); }

	/// <summary>When set, the login view closes with this error instead of signing in (e.g. "User cancelled"); set by the tests or the host.</summary>
	public static string loginViewError;

	public static void ShowLoginView(bool closeable, KTLoginDelegate callback)
	{
		if (loginViewError != null) { if (callback != null) callback(null, new KTError(loginViewError)); return; }
		KTUser user = KTAccountManagerAndroid.LogIn();
		if (callback != null) callback(user, null);
	}

	/// <summary>Sets the nickname (a null or empty one keeps the old); fails when nobody is signed in.</summary>
	public static void UpdateProfile(string nickname, string avatarPath, KTPlaySDK.KTAgeRange ageRange, KTUpdateProfileDelegate callback)
	{
		bool ok = KTAccountManagerAndroid.Rename(nickname);
		if (callback != null) callback(ok, ok ? KTAccountManagerAndroid.CurrentAccount() : null, ok ? null : new KTError("Not logged in"));
	}
}

public class KTUser
{
	public KTUser(string userId, string nickname)
	{
		this.userId = userId;
		this.nickname = nickname;
	}

	public string userId { get; }
	public string nickname { get; }
}

public class KTError
{
	public KTError(string description) { this.description = description; }

	public string description { get; }
}

namespace KTPlaySDK
{
	public enum KTAgeRange { SENSITIVE }
}
