/*
 * Passes analytics properties and events straight to KTAnalyticsAndroid, which does the type
 * conversion and filtering.
 */
using System.Collections;
using UnityEngine;

public class KTAnalyticsCommon : MonoBehaviour
{
	public static void SetUserProperty(string name, object value) {
		KTAnalyticsAndroid.SetUserProperty(name, value);
	}

	public static void LogEvent(string name, Hashtable properties) {
		KTAnalyticsAndroid.LogEvent(name, properties);
	}
}
