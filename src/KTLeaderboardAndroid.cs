/*
 * Sends a score to the Android adapter with only the callback's GameObject name and method name,
 * not the delegate itself; a null component or callback skips the report.
 */
using UnityEngine;

public class KTLeaderboardAndroid : MonoBehaviour
{
	public static void ReportScore(long score, string leaderboardId, string scoreTag, MonoBehaviour obj, KTLeaderboardCommon.Callback callbackMethod)
	{
		if(obj == null || callbackMethod == null)
			return;

		GameObject gameObject = obj.gameObject;
		string methodName = callbackMethod.Method.Name;

		if(gameObject == null || callbackMethod == null || methodName == null)
			return;

		KTPlayAndroid.joKTPlayAdapter.CallStatic("reportScore", score, leaderboardId, scoreTag, gameObject.name, methodName);
	}
}
