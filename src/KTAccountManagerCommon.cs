/*
 * Platform-neutral entry point for accounts: every method passes its arguments unchanged to
 * KTAccountManagerAndroid and returns that class's result, so null handling and callback delivery
 * are decided there.
 */
using System;
using UnityEngine;

public class KTAccountManagerCommon : MonoBehaviour
{
	public static void SetLoginStatusChange(MonoBehaviour obj, Callback callbackMethod)
	{
		KTAccountManagerAndroid.SetLoginStatusChangeCallback(obj, callbackMethod);
	}

	public static void UserProfile(string userId, MonoBehaviour obj, Callback callbackMethod)
	{
		KTAccountManagerAndroid.UserProfile(userId, obj, callbackMethod);
	}

	public static void ShowLoginView(bool closeable, MonoBehaviour obj, Callback callbackMethod)
	{
		KTAccountManagerAndroid.ShowLoginView(closeable, obj, callbackMethod);
	}

	public static void loginWithGameUser(string gameUserId, MonoBehaviour obj, Callback callbackMethod)
	{
		KTAccountManagerAndroid.loginWithGameUser(gameUserId, obj, callbackMethod);
	}

	public static void Logout()
	{
		KTAccountManagerAndroid.Logout();
	}

	public static bool IsLoggedIn() {
		return KTAccountManagerAndroid.IsLoggedIn();
	}

	public static KTUser CurrentAccount() {
		return KTAccountManagerAndroid.CurrentAccount();
	}

	public static void UpdateProfile(string nickname, string avatarPath, int gender, MonoBehaviour obj, Callback callbackMethod)
	{
		KTAccountManagerAndroid.UpdateProfile(nickname, avatarPath, gender, obj, callbackMethod);
	}

	public static void setUserProfileLocks(int properties)
	{
		KTAccountManagerAndroid.setUserProfileLocks(properties);
	}

	/// <summary>
	/// Each class here declares its own one-string Callback type, and delegates of different
	/// declared types don't convert implicitly, so a handler must be created as this type to be
	/// passed in.
	/// </summary>
	public delegate void Callback(String s);
}
