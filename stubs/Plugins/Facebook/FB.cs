// Stands in for the Facebook SDK (Facebook.Unity): initializing succeeds locally; nobody signs in, so there is no access token.
namespace Facebook.Unity
{
	public delegate void InitDelegate();

	public static class FB
	{
		public static bool IsInitialized { get; private set; }

		public static void Init(InitDelegate onInitComplete)
		{
			IsInitialized = true;
			if (onInitComplete != null) onInitComplete();
		}
	}

	public class AccessToken
	{
		/// <summary>The signed-in player's token; the game never signs in, so it stays null.</summary>
		public static AccessToken CurrentAccessToken { get; private set; }
	}
}
