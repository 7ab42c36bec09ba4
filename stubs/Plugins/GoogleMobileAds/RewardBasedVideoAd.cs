// Stands in for Google Mobile Ads (GoogleMobileAds.Api): a requested rewarded video loads on the next frame and, when shown, plays through on the next frame: opening, started, rewarded, closed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public static class MobileAds
	{
		public static bool initialized { get; private set; }

		public static void Initialize(string appId) { initialized = true; }
	}

	public class AdRequest
	{
		AdRequest(Dictionary<string, string> extras) { Extras = extras; }

		public Dictionary<string, string> Extras { get; }

		public class Builder
		{
			readonly Dictionary<string, string> extras = new Dictionary<string, string>();

			public Builder AddExtra(string key, string value)
			{
				extras[key] = value;
				return this;
			}

			public AdRequest Build() { return new AdRequest(new Dictionary<string, string>(extras)); }
		}
	}

	public class Reward : EventArgs
	{
		public string Type { get; set; }
		public double Amount { get; set; }
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}

	public class RewardBasedVideoAd
	{
		public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

		bool loaded;

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdStarted;
		public event EventHandler<Reward> OnAdRewarded;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;

		public void LoadAd(AdRequest request, string adUnitId)
		{
			ServiceAnswers.Later(() =>
			{
				loaded = true;
				OnAdLoaded?.Invoke(this, EventArgs.Empty);
			});
		}

		public bool IsLoaded() { return loaded; }

		/// <summary>Shows the loaded video, which the player watches to the end; with none loaded nothing happens.</summary>
		public void Show()
		{
			if (!loaded) return;
			loaded = false;
			ServiceAnswers.Later(() =>
			{
				OnAdOpening?.Invoke(this, EventArgs.Empty);
				OnAdStarted?.Invoke(this, EventArgs.Empty);
				OnAdRewarded?.Invoke(this, new Reward { Type = "Reward", Amount = 1 });
				OnAdClosed?.Invoke(this, EventArgs.Empty);
			});
		}
	}
}
