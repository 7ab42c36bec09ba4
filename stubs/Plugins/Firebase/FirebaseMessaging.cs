// Stands in for Firebase Cloud Messaging (Firebase.Messaging): handlers are accepted and dropped, so no token or message ever arrives.
using System;
using System.Collections.Generic;

namespace Firebase.Messaging
{
	public static class FirebaseMessaging
	{
		public static event EventHandler<TokenReceivedEventArgs> TokenReceived { add { } remove { } }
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
