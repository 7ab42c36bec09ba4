// Stands in for Firebase Cloud Messaging (Firebase.Messaging): each TokenReceived subscriber gets this device's token
// on a later frame, as the service hands it to a new listener; no message ever arrives.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Firebase.Messaging
{
	public static class FirebaseMessaging
	{
		/// <summary>This device's registration token, stable from run to run.</summary>
		static string Token { get { return "fcm-" + PlayFab.PlayFabSettings.DeviceUniqueIdentifier; } }

		public static event EventHandler<TokenReceivedEventArgs> TokenReceived
		{
			add { ServiceAnswers.Later(() => value(null, new TokenReceivedEventArgs(Token))); }
			remove { }
		}
		public static event EventHandler<MessageReceivedEventArgs> MessageReceived { add { } remove { } }
	}

	public class TokenReceivedEventArgs : EventArgs
	{
		public TokenReceivedEventArgs(string token) { Token = token; }
		public string Token { get; }
	}

	public class MessageReceivedEventArgs : EventArgs
	{
		public MessageReceivedEventArgs(FirebaseMessage message) { Message = message; }
		public FirebaseMessage Message { get; }
	}

	public class FirebaseMessage
	{
		public string From { get; set; }
		public IDictionary<string, string> Data { get; set; }
		public FirebaseNotification Notification { get; set; }
	}

	public class FirebaseNotification
	{
		public string Title { get; set; }
		public string Body { get; set; }
	}
}
