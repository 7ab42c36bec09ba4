/*
 * Forwards score reports to KTLeaderboardAndroid, whose signature takes this class's Callback type
 * directly.
 */
using System;
using UnityEngine;

public class KTLeaderboardCommon : MonoBehaviour
{
	public static void ReportScore(long score, string leaderboardId, string scoreTag, MonoBehaviour obj, Callback callbackMethod) {
		KTLeaderboardAndroid.ReportScore(score, leaderboardId, scoreTag, obj, callbackMethod);
	}

	public delegate void Callback(String s);
}
