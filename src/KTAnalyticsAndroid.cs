/*
 * Builds boxed Java objects from C# values and hands user properties and analytics events to the
 * Android adapter through static JNI calls on KTPlayAndroid.joKTPlayAdapter. Both methods test
 * each value as int, long, double, string, then bool. Numbers and booleans are wrapped in the
 * matching java.lang class, and strings are passed as they are. The tests match the exact boxed
 * type, so a boxed float, short or decimal matches none and is dropped silently.
 */
using System.Collections;
using UnityEngine;

public class KTAnalyticsAndroid : MonoBehaviour
{
	/// <summary>
	/// A null value or one of any other type reaches no branch, so no property is sent.
	/// </summary>
	public static void SetUserProperty(string name, object value) {
		if(value is int) {
			AndroidJavaObject intValue = new AndroidJavaObject("java.lang.Integer", (int)value);
			KTPlayAndroid.joKTPlayAdapter.CallStatic("setUserProperty", name, intValue);
		}
		else if(value is long) {
			AndroidJavaObject longValue = new AndroidJavaObject("java.lang.Long", (long)value);
			KTPlayAndroid.joKTPlayAdapter.CallStatic("setUserProperty", name, longValue);
		}
		else if(value is double) {
			AndroidJavaObject doubleValue = new AndroidJavaObject("java.lang.Double", (double)value);
			KTPlayAndroid.joKTPlayAdapter.CallStatic("setUserProperty", name, doubleValue);
		}
		else if(value is string) {
			KTPlayAndroid.joKTPlayAdapter.CallStatic("setUserProperty", name, (string)value);
		}
		else if(value is bool) {
			AndroidJavaObject boolValue = new AndroidJavaObject("java.lang.Boolean", (bool)value);
			KTPlayAndroid.joKTPlayAdapter.CallStatic("setUserProperty", name, boolValue);
		}
	}

	/// <summary>
	/// A null table logs nothing, not even the bare event name; an empty table still sends the
	/// event with an empty map.
	/// </summary>
	public static void LogEvent(string name, Hashtable properties) {
		if(properties == null)
			return;

		AndroidJavaObject propertiesHashMap = new AndroidJavaObject("java.util.HashMap");

		// Unsupported values are skipped entry by entry, so the map can hold fewer keys than the
		// table; {level: 3, speed: 1.5f} sends only level.
		foreach (DictionaryEntry entry in properties) {
			if(entry.Value is int) {
				AndroidJavaObject intValue = new AndroidJavaObject("java.lang.Integer", (int)entry.Value);
				propertiesHashMap.Call<string>("put", entry.Key, intValue);
			}
			else if(entry.Value is long) {
				AndroidJavaObject longValue = new AndroidJavaObject("java.lang.Long", (long)entry.Value);
				propertiesHashMap.Call<string>("put", entry.Key, longValue);
			}
			else if(entry.Value is double) {
				AndroidJavaObject doubleValue = new AndroidJavaObject("java.lang.Double", (double)entry.Value);
				propertiesHashMap.Call<string>("put", entry.Key, doubleValue);
			}
			else if(entry.Value is string) {
				propertiesHashMap.Call<string>("put", entry.Key, (string)entry.Value);
			}
			else if(entry.Value is bool) {
				AndroidJavaObject boolValue = new AndroidJavaObject("java.lang.Boolean", (bool)entry.Value);
				propertiesHashMap.Call<string>("put", entry.Key, boolValue);
			}
		}

		KTPlayAndroid.joKTPlayAdapter.CallStatic("logEvent", name, propertiesHashMap);
	}
}
