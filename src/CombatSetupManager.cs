/*
 * Drives the pre-battle stage panel. InitializeCombatSetup takes a LevelData and works out
 * quick-loot availability from the level's saved cooldown timestamp. It then fills in the stars,
 * stamina cost and final reward icon, reparents the hero panel, and starts a once-per-second timer
 * that keeps the cooldown labels and deploy button in sync. LoadLevel spends stamina and moves to
 * the Game scene. QuickLoot spends the same stamina to grant rewards directly, saves a new
 * cooldown and rebuilds the panel. While the panel is enabled, player actions hide or show its
 * header and navigation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Google2u;
using UnityEngine.U2D;
using Unity.Linq;

/*
 * Manages the stage setup panel. This panel serves to prep combat setup.
 * 1. Set names and main stage information
 * 2. Managed Active Hero Formation
 */ 
public class CombatSetupManager : MonoBehaviour
{
	/// <summary>
	/// Set by InitializeCombatSetup, and every other method reads it, so that call must come first.
	/// </summary>
	private LevelData currentLevelData;
	[SerializeField] 
	private SpriteAtlas atlas;

	[SerializeField] 
	private GameObject quickLootDetailsRoot;
	[SerializeField]
	private GameObject quickLootStaminaRoot;
	[SerializeField] 
	private Text quickLootCooldownLabel;
	
	[SerializeField] 
	private Image normal_RewardIcon;
	[SerializeField] 
	private Image normal_heroRewardIcon;
	[SerializeField] 
	private GameObject[] stars;

	[SerializeField] 
	private Transform heroRoot;

	[SerializeField] 
	private Text quickLootStaminaCostLabel;
	[SerializeField] 
	private Text levelStaminaCostLabel;

	[SerializeField] 
	private Button deployButton;
	[SerializeField] 
	private GameObject deployDetails;
	[SerializeField] 
	private Text deployCooldownLabel;

	[Header("Relayout")]
	[SerializeField] private GameObject navigationRoot;
	[SerializeField] private GameObject headerRoot;
	
	
	[Header("Setup")]
	[SerializeField] private float quickLootTimeInHours = 6;
	
	[Header("QuickLoot Cooldown Data")]
	bool _isLootable;
	/// <summary>
	/// Recomputed by CheckIfLootable and on every TimerRoutine tick.
	/// </summary>
	public bool isLootable => _isLootable;

	public Button backButton;

	/// <summary>
	/// Cached so the timer loop reuses one wait object instead of allocating a new one each second.
	/// </summary>
	private WaitForSeconds delay = new WaitForSeconds(1);
	[SerializeField] private DateTime lastEvent;
	private TimeSpan timeSpan;
	private Coroutine timerRoutine;

	#region Singleton
	
	private static CombatSetupManager _instance;

	public static CombatSetupManager Instance
	{
		get { return _instance; }
	}

	void Awake()
	{
		if (_instance == null)
		{
			_instance = this;
		}

		if (_instance != this)
		{
			Destroy(gameObject);
		}
	}
	
	#endregion

	/// <summary>
	/// The handler is attached only while the panel is enabled, so a disabled panel gets no
	/// relayout calls from the static event.
	/// </summary>
	private void OnEnable()
	{
		PlayerActionTracker.OnPlayerAction += Relayout;
	}

	private void OnDisable()
	{
		PlayerActionTracker.OnPlayerAction -= Relayout;
	}
	
	public void InitializeCombatSetup(LevelData _levelData)
	{
		currentLevelData = _levelData;

		// Must run before the stars branch below, which reads isLootable to decide whether the
		// quick-loot details show.
		CheckIfLootable();
		//Hide main screen
		MenuEventManager.Instance.HideMenu("EpisodeSelectMenu");
		
		if (currentLevelData.starsAchieved >= 3) //with 3 stars, quick loot details are shown when lootable
		{
			quickLootDetailsRoot.SetActive(isLootable);
			for(int i = 0; i < 3; i++)
				stars[i].SetActive(true);
		}
		else
		{
			quickLootDetailsRoot.SetActive(false);
			// Lights the first starsAchieved stars. With 2 achieved, indexes 0 and 1 show and
			// index 2 hides, so stars needs at least three entries.
			for (int i = 0; i < 3; i++)
			{
				if (i < currentLevelData.starsAchieved)
				{
					stars[i].SetActive(true);
				}
				else
				{
					stars[i].SetActive(false);
				}
			}
		}

		levelStaminaCostLabel.text = string.Format("x{0}", currentLevelData.staminaCost);
		quickLootStaminaCostLabel.text = levelStaminaCostLabel.text;

		// The icon shows the last entry of whichever list QuickLoot would grant: the level's own
		// rewards with no stars, otherwise the stored quick-loot rewards. An empty list makes the
		// Count - 1 index throw.
		Reward finalReward;
		if (currentLevelData.starsAchieved == 0) //if no stars, normal final reward
		{
			finalReward = currentLevelData.rewards[currentLevelData.rewards.Count - 1];
		}
		else //if has stars, quickloot final reward
		{
			List<Reward> currentQuickLootRewards = QuickLootRewardDataManager.Instance.GetQuickLootRewardForLevel(currentLevelData.chapterIndex, currentLevelData.levelIndex);
			finalReward = currentQuickLootRewards[currentQuickLootRewards.Count - 1];
		}

		switch (finalReward.rewardType)
		{
			case RewardType.HERO:
				normal_RewardIcon.gameObject.SetActive(false);
				normal_heroRewardIcon.gameObject.SetActive(true);
				normal_heroRewardIcon.sprite =
					CharacterDataUtility.Instance.GetCard(finalReward.heroName.ToString());
				break;
			
			default:
				normal_RewardIcon.gameObject.SetActive(true);
				normal_heroRewardIcon.gameObject.SetActive(false);
				if (finalReward.rewardType == RewardType.COIN)
				{
					normal_RewardIcon.sprite = atlas.GetSprite("HexCoin");
				}
				else if (finalReward.rewardType == RewardType.EXP)
				{
					normal_RewardIcon.sprite = atlas.GetSprite("HexExp");
				}
				else if (finalReward.rewardType == RewardType.LOOT)
				{
					normal_RewardIcon.sprite = LootDataUtility.Instance.GetIcon(finalReward.loot);
				}
				else
				{
					Debug.LogError($"Reward Type {finalReward.rewardType} Invalid!");
				}
				break;
		}
		
		StartCoroutine(HeroPanelManager.Instance.ReparentMenuRoutine(heroRoot, SortMode.LEVEL, InteractMode.EXAMINE, true, true, true, false, HeroPanelMode.COMBAT_SETUP));
		// Stopping the previous timer first keeps a single loop running when this is called again,
		// as QuickLoot does.
		if (timerRoutine != null)
			StopCoroutine(timerRoutine);
		timerRoutine = StartCoroutine(TimerRoutine());
		MenuEventManager.Instance.ShowMenu("CombatSetupMenu");
	}

		
	IEnumerator TimerRoutine()
	{
		// The timestamp is read once per coroutine run. QuickLoot picks up its new timestamp by
		// restarting this coroutine through InitializeCombatSetup.
		lastEvent = QuickLootTimeDataManager.Instance.GetQuickLootCooldownForLevel(currentLevelData.chapterIndex, currentLevelData.levelIndex);
		while (true)
		{
			// Both this check and the cooldown saved by QuickLoot use UnbiasedTime.Instance.Now(),
			// so elapsed time is measured against the same clock.
			timeSpan = UnbiasedTime.Instance.Now() - lastEvent;
			// The comparison is strictly greater, so at exactly quickLootTimeInHours the level is
			// still cooling down.
			if (timeSpan.TotalHours > quickLootTimeInHours)
			{
				_isLootable = true;
			}
			else
			{
				_isLootable = false;
			}

			quickLootStaminaRoot.SetActive(_isLootable);
			quickLootCooldownLabel.gameObject.SetActive(!_isLootable);
			deployDetails.SetActive(_isLootable);
			deployCooldownLabel.gameObject.SetActive(!_isLootable);
			deployButton.interactable = _isLootable;
			
			if (!isLootable)
			{
				// Remaining time is the cooldown in seconds minus the elapsed seconds. For example,
				// with a 6-hour cooldown, after 5 hours (18000 s) the label shows 3600 seconds, and
				// the deploy label copies that text.
				quickLootCooldownLabel.text = TimeTools.ConvertSecondsToStringFormat(quickLootTimeInHours * 3600d - timeSpan.TotalSeconds);
				deployCooldownLabel.text = quickLootCooldownLabel.text;
			}
			else
			{
				quickLootCooldownLabel.text = "0:00:00";
			}
			yield return delay;
		}				
	}

	/// <summary>
	/// Runs the same test as one TimerRoutine tick without touching the UI. This gives
	/// InitializeCombatSetup a lootability value before the coroutine's first tick.
	/// </summary>
	bool CheckIfLootable()
	{
		lastEvent = QuickLootTimeDataManager.Instance.GetQuickLootCooldownForLevel(currentLevelData.chapterIndex, currentLevelData.levelIndex);
		timeSpan = UnbiasedTime.Instance.Now() - lastEvent;
		if(timeSpan.TotalHours > quickLootTimeInHours)
		{
			_isLootable = true;
		}
		else
		{
			_isLootable = false;
		}

		return isLootable;
	}
	
	/// <summary>
	/// Acts only on opening or dismissing the hero assignment page, and param is not read.
	/// </summary>
	public void Relayout(PlayerAction action, params string[] param)
	{
		switch (action)
		{
			case PlayerAction.OnViewHeroAssignPage:
				headerRoot.SetActive(false);
				navigationRoot.SetActive(false);
				return;
			
			case PlayerAction.OnDismissAssignHeroPage:
				headerRoot.SetActive(true);
				navigationRoot.SetActive(true);
				return;
		}
	}

	public void LoadLevel()
	{
		// When UseStamina returns false nothing else happens and the panel stays open.
		if (StaminaManager.Instance.UseStamina(currentLevelData.staminaCost))
		{
			DismissMenu();
			// Reports the first three slots of the active party, so party0 needs at least three
			// entries.
			PlayerActionTracker.Instance.ReportAction(PlayerAction.OnDeployForCombat, PartyDataManager.Instance.GetActivePartyData().party0[0],
				PartyDataManager.Instance.GetActivePartyData().party0[1], PartyDataManager.Instance.GetActivePartyData().party0[2]);

			// The level data is handed to GameManager before the transition starts.
			GameManager.Instance.SetLevelData(currentLevelData);
			PlayerActionTracker.Instance.ReportAction(PlayerAction.OnTransitionToCombatScene);
			TransitionManager.Instance.TransitionOut("Game");
		}
	}
	
	public void ResetHeroPanel()
	{
		HeroPanelManager.Instance.ResetParent();
	}

	public void QuickLoot()
	{
		if (_isLootable)
		{
			if (StaminaManager.Instance.UseStamina(currentLevelData.staminaCost))
			{
				// Mirrors the icon choice in InitializeCombatSetup: no stars grants the level's
				// rewards, and any stars grants the stored quick-loot list. Each case passes
				// different reward menu flags.
				if (currentLevelData.starsAchieved == 0)
				{
					RewardManager.Instance.InitializeAndSaveRewards(currentLevelData.rewards, Rarity.COMMON);
					RewardManager.Instance.ShowRewardMenu(true, false, false);
				}
				else 
				{
					RewardManager.Instance.InitializeAndSaveRewards(QuickLootRewardDataManager.Instance.GetQuickLootRewardForLevel(currentLevelData.chapterIndex, currentLevelData.levelIndex), Rarity.COMMON);
					RewardManager.Instance.ShowRewardMenu(true, true, true);
				}
				// After granting, a new quick-loot reward set is generated and the cooldown is
				// saved at the current time. The rebuild below then reflects both the new icon and
				// the new cooldown.
				QuickLootRewardDataManager.Instance.GenerateQuickLootReward(currentLevelData.chapterIndex, currentLevelData.levelIndex);
				QuickLootTimeDataManager.Instance.SaveQuickLootCooldown(UnbiasedTime.Instance.Now(), currentLevelData.chapterIndex, currentLevelData.levelIndex);
				lastEvent = UnbiasedTime.Instance.Now();
				PlayerActionTracker.Instance.ReportAction(PlayerAction.OnQuickLoot, currentLevelData.name);
				
				// Rebuilding reruns CheckIfLootable against the new timestamp and restarts the
				// timer. The back button's listeners are then invoked as if it had been tapped.
				InitializeCombatSetup(currentLevelData);
				backButton.onClick.Invoke();
			}
		}
		else
		{
			GenericPromptManager.Instance.ShowGenericPromptMenu(new GenericPromptData(
					PromptsDB.Instance.GetRow(PromptsDB.rowIds.UhOh).GetStringDataByIndex(GameManager.language),
					"Quick loot time is cooling down", string.Empty, string.Empty, PopUpColor.VIOLET, ButtonOption.SINGLE,
					null),
				false);
		}
	}

	/// <summary>
	/// Stops the timer so it no longer updates the panel after dismissal, then refreshes the
	/// episode list.
	/// </summary>
	public void DismissMenu()
	{
		if (timerRoutine != null)
		{
			StopCoroutine(timerRoutine);
			timerRoutine = null;
		}
		EpisodeSelectManager.Instance.RefreshEpisodeList();
	}
}
