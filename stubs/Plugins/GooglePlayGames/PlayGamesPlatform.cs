// Stands in for Google Play Games (GooglePlayGames.PlayGamesPlatform) over the engine's local Social account.
using UnityEngine;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

		/// <summary>A code naming the local account once it has signed in through Social.localUser; null before.</summary>
		public string GetServerAuthCode()
		{
			return Social.localUser.authenticated ? "local-auth-" + Social.localUser.id : null;
		}
	}
}
