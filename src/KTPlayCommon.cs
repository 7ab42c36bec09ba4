/*
 * Platform-neutral front for the main service: each method forwards its arguments unchanged to
 * KTPlayAndroid and, for the boolean queries, returns that class's answer. Callback setters take a
 * component and a one-string delegate and leave delivery to the Android layer.
 */
using System;
using UnityEngine;

public class KTPlayCommon : MonoBehaviour
{
	public static void InitKTPlay() {
		KTPlayAndroid.Init();
	}

	public static void startWithAppKey(string appKey, string appSecret) {
		KTPlayAndroid.startWithAppKey(appKey, appSecret);
		// Logged only after the forward returns, so it shows that the call did not throw, not that
		// the service started.
		Debug.Log("[KTPLAY.CS] startWithAppKey ");
	}

	/// <summary>
	/// Forwards the pause flag unchanged; nothing here tracks or filters repeated values.
	/// </summary>
	public static void HanldeApplicationPause(bool pauseStatus) {
		KTPlayAndroid.HanldeApplicationPause(pauseStatus);
	}

	public static void SetViewDidAppearCallback(MonoBehaviour obj, Callback callbackMethod) {
		KTPlayAndroid.SetViewDidAppearCallback(obj, callbackMethod);
	}

	public static void SetViewDidDisappearCallback(MonoBehaviour obj, Callback callbackMethod) {
		KTPlayAndroid.SetViewDidDisappearCallback(obj, callbackMethod);
	}

	public static void SetOnSoundStartCallback(MonoBehaviour obj, Callback callbackMethod) {
		KTPlayAndroid.SetOnSoundStartCallback(obj, callbackMethod);
	}

	public static void SetOnSoundStopCallback(MonoBehaviour obj, Callback callbackMethod) {
		KTPlayAndroid.SetOnSoundStopCallback(obj, callbackMethod);
	}

	public static void SetDidDispatchRewardsCallback(MonoBehaviour obj, Callback callbackMethod) {
		KTPlayAndroid.SetDidDispatchRewardsCallback(obj, callbackMethod);
	}

	public static void SetActivityStatusChangedCallback(MonoBehaviour obj, Callback callbackMethod) {
		KTPlayAndroid.SetActivityStatusChangedCallback(obj, callbackMethod);
	}

	public static void SetAvailabilityChangedCallback(MonoBehaviour obj, Callback callbackMethod) {
		KTPlayAndroid.SetAvailabilityChangedCallback(obj, callbackMethod);
	}

	public static void SetDeepLinkCallback(MonoBehaviour obj, Callback callbackMethod) {
		KTPlayAndroid.SetDeepLinkCallback(obj, callbackMethod);
	}

	public static void Show() {
		KTPlayAndroid.Show();
	}

	/// <summary>
	/// Has, request and show all take the same identifier string, so a mismatched identifier refers
	/// to a different notification.
	/// </summary>
	public static void ShowInterstitialNotification(MonoBehaviour obj, Callback callbackMethod, String identifier) {
		KTPlayAndroid.showInterstitialNotification(obj, callbackMethod, identifier);
	}

	public static bool HasInterstitialNotification(String identifier) {
		return KTPlayAndroid.hasInterstitialNotification(identifier);
	}

	public static void RequestInterstitialNotification(string identifier) {
		KTPlayAndroid.requestInterstitialNotification(identifier);
	}

	public static void Dismiss() {
		KTPlayAndroid.Dismiss();
	}

	public static bool IsEnabled() {
		return KTPlayAndroid.IsEnabled();
	}

	public static bool IsShowing() {
		return KTPlayAndroid.IsShowing();
	}

	/// <summary>
	/// Both share methods pass the file path as given; nothing here checks that the file exists.
	/// </summary>
	public static void ShareImageToKT(string imagePath, string title, string description) {
		KTPlayAndroid.ShareImageToKT(imagePath, title, description);
	}

	public static void ShareVideoToKT(string videoPath, string title, string description) {
		KTPlayAndroid.ShareVideoToKT(videoPath, title, description);
	}

	public static void SetNotificationEnabled(bool enabled) {
		KTPlayAndroid.SetNotificationEnabled(enabled);
	}

	/// <summary>
	/// Returns the Android layer's result unchanged; no fallback language is tried here if it
	/// reports false.
	/// </summary>
	public static bool SetLanguage(String preferredLanguage, String alternateLanguage) {
		return KTPlayAndroid.SetLanguage(preferredLanguage, alternateLanguage);
	}

	public static void OpenDeepLink(String deepLinkId) {
		KTPlayAndroid.OpenDeepLink(deepLinkId);
	}

	/// <summary>
	/// Callback type taken by every setter in this class and by ShowInterstitialNotification.
	/// </summary>
	public delegate void Callback(string s);
}
