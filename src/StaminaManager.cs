/*
 * Regenerates regular and event stamina over time, spends it, and sells refills for crystals. A
 * coroutine ticks once a second and calls UpdateStamina and UpdateSpecialStamina. Each of these
 * compares the unbiased clock with the last gain time, shows a countdown, and grants whole points
 * through CalculateStaminaGainsFromDateTime. It then saves a new gain time so that partial
 * progress survives restarts. UseStamina spends points or opens a buy prompt. The prompt's answer
 * comes back through StaminaPromptCallback, which relies on the isEvent and batterySpriteName
 * fields that UseStamina set.
 */
using System.Collections;
using System;
using UnityEngine;
using Google2u;

public class StaminaManager : MonoBehaviour
{
	//singleton
	private static StaminaManager _instance;

	/// <summary>
	/// The same one-second wait instance is yielded on every tick of the timer loop.
	/// </summary>
	private WaitForSeconds delay = new WaitForSeconds(1);

	/// <summary>
	/// In-memory copy of the saved time of the last regular stamina gain; it is loaded by the timer
	/// routine and advanced whenever points are granted.
	/// </summary>
	[HideInInspector]
	private DateTime lastEvent;

	[HideInInspector]
	public DateTime lastSpecialEvent;

	public TimeSpan elapsedTime;
	public TimeSpan specialElapsedTime;

    public PlayerResourcesRenderer playerResourcesRenderer;

    /// <summary>
    /// Icon name that UseStamina records, so that the later refill confirmation shows the same
    /// battery.
    /// </summary>
    private string batterySpriteName = "";
	/// <summary>
	/// Remembers which pool the last UseStamina call was for, because the prompt callback has no
	/// parameter for it.
	/// </summary>
	private bool isEvent = false;

	public static StaminaManager Instance
	{
		get { return _instance; }
	}

    /// <summary>
    /// The first instance becomes the singleton, and any other instance destroys its GameObject.
    /// </summary>
    void Awake()
	{
		if (_instance == null)
		{
			_instance = this;
        }
        if (_instance != this)
		{
			Destroy(this.gameObject);
		}

        StartStaminaTimer();
	}

    /// <summary>
    /// StopAllCoroutines comes first, so calling this again restarts the loop instead of running
    /// two timers.
    /// </summary>
    public void StartStaminaTimer()
	{
		StopAllCoroutines();
		StartCoroutine(StaminaTimerRoutine());
	}

	IEnumerator StaminaTimerRoutine()
	{
		// The saved timestamps are read only after the first one-second wait, then both pools are
		// updated every second.
		yield return delay;
		lastEvent = PlayerDataManager.Instance.GetLastStaminaEvent();
		lastSpecialEvent = PlayerDataManager.Instance.GetLastSpecialStaminaEvent();
		while (true)
		{
			UpdateStamina();
			UpdateSpecialStamina();
			yield return delay;
		}
	}

	/// <summary>
	/// When the pool is full, this hides the timer and returns without moving lastEvent; the clock
	/// only advances when points are granted.
	/// </summary>
	private void UpdateStamina()
	{
		if (PlayerDataManager.Instance.GetPlayerStamina() >= PlayerDataManager.Instance.GetPlayerMaxStamina())
		{
			playerResourcesRenderer.SetStaminaTimer(false);
			this.RefreshRender();
			return;
		}

		// Example for the label: with 300 seconds per gain and 75 seconds elapsed, remaining is
		// 225 seconds, shown as "03:45".
		TimeSpan elapsedTime = UnbiasedTime.Instance.Now() - lastEvent;
		TimeSpan remaining = TimeSpan.FromSeconds(GameSettings.secondsPerStaminaGain - elapsedTime.TotalSeconds);
		this.playerResourcesRenderer.UpdateStaminaTimerLabel(string.Format("{0}:{1}",
																		   remaining.Minutes.ToString("00"),
																		   remaining.Seconds.ToString("00")));
		this.playerResourcesRenderer.SetStaminaTimer(true);
		//when we have enough time elapsed since last stamina gain
		if (elapsedTime.TotalSeconds > GameSettings.secondsPerStaminaGain && PlayerDataManager.Instance.GetPlayerStamina() < PlayerDataManager.Instance.GetPlayerMaxStamina())
		{
			// The clamp keeps stamina from passing the player's max: the pool is overwritten to
			// max when the owed gains would exceed it, and otherwise the gains are added.
			double leftOver = 0;
			int staminaGains = CalculateStaminaGainsFromDateTime(lastEvent, GameSettings.secondsPerStaminaGain, out leftOver);
			if ((staminaGains + PlayerDataManager.Instance.GetPlayerStamina()) > PlayerDataManager.Instance.GetPlayerMaxStamina())
			{
				PlayerDataManager.Instance.SaveStamina(PlayerDataManager.Instance.GetPlayerMaxStamina(), Operation.Overwrite); // max out the stamina
			}
			else
			{
				PlayerDataManager.Instance.SaveStamina(staminaGains, Operation.Addition); //add how much stamina a player is owed since last use (eg. if stamina was last use 5 hours ago and stamina goes up every 1 hour then grant 5 stamina
			}

			// The redraw is delayed 0.3 seconds instead of happening at once.
			Invoke("RefreshRender", 0.3f);
			// The new gain time is now minus the unused seconds, so a partial interval carries
			// over; when the pool is full the clock restarts at now.
			DateTime latestEvent = UnbiasedTime.Instance.Now();
			if(PlayerDataManager.Instance.GetPlayerStamina() < GameSettings.maxStamina) { 
			    latestEvent = latestEvent.Subtract(TimeSpan.FromSeconds(leftOver));
			}

			// Saving the timestamp lets gains owed while the app was closed be granted on the next
			// launch.
			lastEvent = latestEvent;
			PlayerDataManager.Instance.SaveStaminaEvent(latestEvent);
		}
	}

	//this calculates how much stamina regains if a player comes back after leaving with lowered stamina
	public int CalculateStaminaGainsFromDateTime(DateTime eventTime, double secondsPerStaminaGain, out double leftOver) //time given in seconds
	{
		// Elapsed time comes from UnbiasedTime, not the device clock.
		TimeSpan elapsedTime = UnbiasedTime.Instance.Now() - eventTime;
		leftOver = 0;
		// The test is strictly greater, so exactly one interval elapsed still returns 0 with a
		// leftOver of 0.
		if (elapsedTime.TotalSeconds > secondsPerStaminaGain) //this makes sure that the elapsedtime is indeed greater than the time required to give 1 point of stamina
		{
			double M = elapsedTime.TotalSeconds / secondsPerStaminaGain; //example: 2 hr of elapsed time / 1 hr(seconds per stamina gain) -> (2.5)(M) 2.5 hours of elapsed time, but we only want whole numbers
			int num = Mathf.FloorToInt((float)M);  //num = 2
			// Example: 9000 seconds elapsed at 3600 per gain gives M = 2.5, so 2 points and a
			// leftOver of 1800 seconds.
			leftOver = (elapsedTime.TotalSeconds - (secondsPerStaminaGain * num));
			return num;
		}
		return 0;
	}

	/// <summary>
	/// Called directly and by name through Invoke, so renaming it breaks the delayed calls.
	/// </summary>
	private void RefreshRender()
	{
        playerResourcesRenderer.UpdateResourceRenderer();
	}

	private void UpdateSpecialStamina()
	{
		// While the event is inactive, lastSpecialEvent isn't moved, so that time still counts as
		// elapsed once the event is active again.
		if (SpecialEventManager.Instance.State == SpecialEventStatus.Inactive)
		{
			return;
		}

		// The special pool is capped by the fixed GameSettings.maxSpecialStamina, not by a
		// per-player max.
		if (PlayerDataManager.Instance.GetPlayerSpecialStamina() >= GameSettings.maxSpecialStamina)
		{
			this.playerResourcesRenderer.SetSpecialStaminaTimer(false);
			this.RefreshRender();
			return;
		}

		TimeSpan elapsedTime = UnbiasedTime.Instance.Now() - lastSpecialEvent;
		TimeSpan remaining = TimeSpan.FromSeconds(GameSettings.secondsPerSpecialStaminaGain - elapsedTime.TotalSeconds);
        this.playerResourcesRenderer.UpdateSpecialStaminaTimerLabel(string.Format("{0}:{1}",
		 														                          remaining.Minutes.ToString("00"),
		 														                          remaining.Seconds.ToString("00")));
        this.playerResourcesRenderer.SetSpecialStaminaTimer(true);

		// This mirrors the regular gain branch and uses the special interval, cap and timestamp.
		if (elapsedTime.TotalSeconds > GameSettings.secondsPerSpecialStaminaGain)
		{
			double leftOver = 0;
			int staminaGains = CalculateStaminaGainsFromDateTime(lastSpecialEvent, GameSettings.secondsPerSpecialStaminaGain, out leftOver);
			if ((staminaGains + PlayerDataManager.Instance.GetPlayerSpecialStamina()) > GameSettings.maxSpecialStamina)
			{
				PlayerDataManager.Instance.SaveSpecialStamina(GameSettings.maxSpecialStamina, Operation.Overwrite); // max out the stamina
			}
			else
			{
				PlayerDataManager.Instance.SaveSpecialStamina(staminaGains, Operation.Addition); //add how much stamina a player is owed since last use (eg. if stamina was last use 5 hours ago and stamina goes up every 1 hour then grant 5 stamina
			}

			Invoke("RefreshRender", 0.3f);
			DateTime latestEvent = UnbiasedTime.Instance.Now();
			if (PlayerDataManager.Instance.GetPlayerSpecialStamina() < GameSettings.maxSpecialStamina)
			{
				latestEvent = latestEvent.Subtract(TimeSpan.FromSeconds(leftOver));
			}
			lastSpecialEvent = latestEvent;
			PlayerDataManager.Instance.SaveSpecialStaminaEvent(latestEvent);
		}
	}

    /// <summary>
    /// Returns true and subtracts the cost when affordable; otherwise it opens a two-button buy
    /// prompt and returns false, so the caller must not proceed. A cost equal to the current
    /// stamina is allowed and leaves 0.
    /// </summary>
    public bool UseStamina(int cost, bool? _isEvent = false)
	{
		isEvent = (bool)_isEvent;
		int stamina = 0;
		// Computed before the check, so the prompt can show the price of filling the chosen pool.
		int costToFill = GetStaminaRefillCost((bool)_isEvent);

		if(isEvent == false) 
		{
			stamina =  PlayerDataManager.Instance.GetPlayerStamina();
			batterySpriteName = "Battery"; 
		}
		else if (isEvent == true) 
		{
			stamina = PlayerDataManager.Instance.GetPlayerSpecialStamina();
			batterySpriteName = "SpecialBattery";
		}
		
		if (cost > stamina)
		{
			AudioManager.Instance.Play("event:/UI/Error");

			string bodytext = Google2u.PromptsDB.Instance.GetRow(Google2u.PromptsDB.rowIds.NoStamina).GetStringDataByIndex(GameManager.language);
			// The localized text stores line breaks as a literal backslash-n, which is turned into
			// real newlines here.
			bodytext = bodytext.Replace("\\n", System.Environment.NewLine);
			GenericPromptData data = new GenericPromptData(Google2u.PromptsDB.Instance.GetRow(Google2u.PromptsDB.rowIds.UhOh).GetStringDataByIndex(GameManager.language), bodytext, costToFill.ToString(), batterySpriteName, PopUpColor.TEAL, ButtonOption.DOUBLE, StaminaPromptCallback);
			GenericPromptManager.Instance.ShowGenericPromptMenu(data);

			return false;
		}
		else
		{
			if(isEvent == false)
			{
				// Spending from a full pool starts the clock now, as SaveSpecialStamina does for the event pool.
				if (stamina >= PlayerDataManager.Instance.GetPlayerMaxStamina())
				{
					lastEvent = UnbiasedTime.Instance.Now();
					PlayerDataManager.Instance.SaveStaminaEvent(lastEvent);
				}
				PlayerDataManager.Instance.SaveStamina(cost, Operation.Subtract);
			}
			else if(isEvent == true)
			{
				PlayerDataManager.Instance.SaveSpecialStamina(cost, Operation.Subtract);
			}
			
			return true;
		}
	}

	/// <summary>
	/// Answer from the buy prompt; it reads isEvent and batterySpriteName as left by the last
	/// UseStamina call.
	/// </summary>
	void StaminaPromptCallback(bool result)
	{
		if (result) // yes buy stamin
		{
			// The cost is worked out again at confirmation, since stamina may have regenerated
			// while the prompt was open.
			int costToFill = GetStaminaRefillCost(isEvent);

			if (PlayerDataManager.Instance.GetPlayerCrystal() >= costToFill) // can afford
			{
				AudioManager.Instance.Play("event:/Stingers/RecoverStamina");

				// Crystals are deducted by passing a negative amount.
				PlayerDataManager.Instance.SavePlayerCrystal(-costToFill);
				if (isEvent == false)
				{
					PlayerDataManager.Instance.SaveStamina(PlayerDataManager.Instance.GetPlayerMaxStamina(), Operation.Overwrite); //refill stamina
				}
				else if (isEvent == true)
				{
					PlayerDataManager.Instance.SaveSpecialStamina(GameSettings.maxSpecialStamina, Operation.Overwrite); // refill special stamina
				}

				GenericPromptData data = new GenericPromptData(Google2u.PromptsDB.Instance.GetRow(Google2u.PromptsDB.rowIds.Awesome).GetStringDataByIndex(GameManager.language), Google2u.PromptsDB.Instance.GetRow(Google2u.PromptsDB.rowIds.StaminaRefilled).GetStringDataByIndex(GameManager.language), null, batterySpriteName, PopUpColor.TEAL, ButtonOption.SINGLE, null);
				GenericPromptManager.Instance.ShowGenericPromptMenu(data);
			}
			else
			{
				AudioManager.Instance.Play("event:/UI/Error");

				GenericPromptData data = new GenericPromptData(Google2u.PromptsDB.Instance.GetRow(Google2u.PromptsDB.rowIds.UhOh).GetStringDataByIndex(GameManager.language), Google2u.PromptsDB.Instance.GetRow(Google2u.PromptsDB.rowIds.NoCrystal).GetStringDataByIndex(GameManager.language), null, "HexCrystal", PopUpColor.TEAL, ButtonOption.SINGLE, null);
				GenericPromptManager.Instance.ShowGenericPromptMenu(data);
			}
		}
		else
		{
            // Declining closes the prompt without firing its callback again.
            GenericPromptManager.Instance.HideGenericPromptMenuWithoutCallback();
		}
	}

	/// <summary>
	/// Price is the missing points times the per-point crystal cost; for example, a max of 10,
	/// current 4 and a cost of 5 gives 30 crystals. A full pool costs 0.
	/// </summary>
	private int GetStaminaRefillCost(bool isEventStamina)
	{
		int cost = 0;
		if (isEventStamina == false)
		{
			cost = (PlayerDataManager.Instance.GetPlayerMaxStamina() - PlayerDataManager.Instance.GetPlayerStamina()) * GameSettings.staminaRefillCrystalCost;
		}
		else
		{
			cost = (GameSettings.maxSpecialStamina - PlayerDataManager.Instance.GetPlayerSpecialStamina()) * GameSettings.specialStaminaRefillCrystalCost;
		}
		return cost;
	}
}
