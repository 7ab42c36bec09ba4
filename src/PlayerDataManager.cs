/*
 * Keeps one player's progress record in memory and persists it as encrypted JSON in a local file,
 * with each write also queued for upload to PlayFab. Awake claims the instance, seeds the file
 * from initData when none exists, then loads. Most setters load the record lazily if needed,
 * change one field and call SavePlayerData. That method bumps a transaction counter, writes the
 * file, refreshes the resource display and restarts a short delayed cloud upload. When logged in,
 * loading reads the local file first and then requests the cloud copy, taking it when its
 * transaction count is at least the local one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

using UnityEngine;

public class PlayerDataManager : MonoBehaviour {
	
	/// <summary>
	/// Set by the first manager to run Awake; any later copy destroys its own GameObject, so
	/// Instance keeps pointing at the survivor.
	/// </summary>
	private static PlayerDataManager _instance; // Singleton
	public static PlayerDataManager Instance { get { return _instance; } }

	public delegate void LevelUpEvent();
	/// <summary>
	/// Raised at the end of every SavePlayerLevel call, after the file write, whether the level was
	/// overwritten or added to. It is static, so listeners subscribe without needing the instance.
	/// </summary>
	public static event LevelUpEvent OnLevelUp;

    public delegate void ProgressEvent();
    /// <summary>
    /// Raised at the end of SavePlayerProgress, after the write, in both add and overwrite modes.
    /// </summary>
    public static event ProgressEvent OnProgress;

    /// <summary>
    /// Gates only the diagnostic logs; the Debug.Log calls in ResolveLoadedData and the timestamp
    /// setters run regardless of this flag.
    /// </summary>
    private bool showDebugs = false;

	/// <summary>
	/// The cached record that every getter and setter works on. It is null until the first load and
	/// is replaced by whatever object is handed to SavePlayerData, so after a save the cache and
	/// the caller's object are the same instance.
	/// </summary>
	private PlayerData activePlayerData = null;

	/// <summary>
	/// Seed record written when no save file exists. SavePlayerData increments its transactions
	/// field in place, so the assigned object itself is changed each time it is used as a seed.
	/// </summary>
	public PlayerData initData;
    /// <summary>
    /// Full path of the save file, built from Application.persistentDataPath and a fixed file name
    /// in both Awake and EraseData.
    /// </summary>
    private string dataPath;

    public PlayerResourcesRenderer playerResourcesRenderer;
	public PlayerLevelUpCurve playerLevelUpCurve;

	/// <summary>
	/// Handle of the pending cloud upload, kept so a newer save can stop it before it sends older
	/// data.
	/// </summary>
	private Coroutine cloudSaveCoroutine;

	void Awake() {
		if (_instance == null) {
			_instance = this;
		}

		// The duplicate check runs before the path setup and load, so an extra manager is
		// destroyed without touching the file or the shared record.
		if (_instance != this) {
			Destroy(gameObject);
			return;
		}

		string fileName = "PlayerSaveData";

		dataPath = Path.Combine(Application.persistentDataPath, fileName);

		// InitializeData must run first so that on a first launch LoadPlayerData finds a file to
		// read.
		InitializeData();
		LoadPlayerData();
	}

    /// <summary>
    /// Writes only when the file is missing; an existing save is never overwritten here, whatever
    /// it contains.
    /// </summary>
    private void InitializeData() {
		if (!File.Exists(dataPath)) {
			SavePlayerData(initData);
		}
	}

	/// <summary>
	/// Exposed in the inspector context menu, so it can run outside play mode. There it only
	/// deletes the file. In play mode the file is recreated at once from initData, which also
	/// becomes the cached record.
	/// </summary>
	[ContextMenu("Erase Data")]
	public void EraseData() {
		string fileName = "PlayerSaveData";

		// The path is rebuilt here because outside play mode Awake may not have run and dataPath
		// would be unset.
		dataPath = Path.Combine(Application.persistentDataPath, fileName);
		File.Delete(dataPath);

		if (Application.isPlaying) {
			InitializeData();
		}
	}

	#region Save And Load Functions

	/// <summary>
	/// Every persisted change funnels through here. The counter is bumped before serializing so the
	/// written copy carries the new count, which ResolveLoadedData later compares. Example: a
	/// record at 41 is written to disk as 42.
	/// </summary>
	void SavePlayerData(PlayerData newData) {
		newData.transactions++;

		string plainText = JsonUtility.ToJson(newData);
		string encryptedText = Encrypt.EncryptString(plainText);

		File.WriteAllText(dataPath, encryptedText);

		if (showDebugs) Debug.Log("Data Write success");

		// Whatever object was passed in becomes the live record, which is how initData and cloud
		// data take over the cache.
		activePlayerData = newData;
		playerResourcesRenderer.UpdateResourceRenderer();

		// Uploads only when a PlayFab manager exists. Stopping the previous coroutine collapses
		// bursts of saves into one upload of the latest encrypted text. For example, three saves
		// within 0.1 s send only the third.
		if (PlayFabManager.Instance) {
			if (cloudSaveCoroutine != null) StopCoroutine(cloudSaveCoroutine);
			cloudSaveCoroutine = StartCoroutine(CloudSaveRoutine(encryptedText));
		}
	}

	/// <summary>
	/// Counts down about 0.1 s of RealTime.deltaTime, yielding one frame per step. It then sends
	/// the already encrypted string under the same key the loader reads.
	/// </summary>
	IEnumerator CloudSaveRoutine(string _dataString ) {
		float time = 0.1f;

		while (time > 0) {
			time -= RealTime.deltaTime;
			yield return null;
		}

		PlayFabManager.Instance.SaveDataToPlayFab("PlayerSaveData", _dataString);
	} 

	/// <summary>
	/// Rewrites the cached record unchanged. This still bumps the transaction count and schedules
	/// an upload.
	/// </summary>
	public void ManualSave() {
		SavePlayerData(activePlayerData);
	}

    #region Saving And Loading (PlayFab)
	/// <summary>
	/// The local file is always read first so activePlayerData exists before the cloud callback
	/// compares against it. When logged in, the cloud result arrives later through
	/// ResolveLoadedData.
	/// </summary>
	public void LoadPlayerData() {
		if (PlayFabManager.loggedIn) {
            LoadLocalData();
            PlayFabManager.Instance.LoadDataFromPlayFab("PlayerSaveData", ResolveLoadedData);
		} else {
			LoadLocalData();
		}
	}

	private void LoadLocalData () {
		// When no file exists the cache is left as it was, possibly null; only the optional log
		// marks the miss.
		if (File.Exists(dataPath)) {
			string cipherText = File.ReadAllText(dataPath);
			string decryptedText = Decrypt.DecryptString(cipherText);

			// JsonUtility builds a new object, so the cache stops sharing identity with initData
			// or any earlier record.
			activePlayerData = JsonUtility.FromJson<PlayerData>(decryptedText);
			playerResourcesRenderer.UpdateResourceRenderer();
			return;
		}

		if (PlayFabManager.Instance && showDebugs) Debug.Log("Can't load data");
	}

	/// <summary>
	/// Callback for the cloud load. A null or empty string means no cloud save exists, and the
	/// local record is pushed up instead.
	/// </summary>
	void ResolveLoadedData (string cloudDataString) {
        Debug.Log("Resolving Player Data");
        PlayerData cloudData = new PlayerData();
		if (cloudDataString != string.Empty && cloudDataString != null) {
			string decryptedText = Decrypt.DecryptString(cloudDataString);
			cloudData = JsonUtility.FromJson<PlayerData>(decryptedText);

            // Ties go to the cloud. Example: local 40 and cloud 40 selects the cloud copy. Local
            // 41 and cloud 40 skips this whole block, and nothing is written.
            if (cloudData.transactions >= activePlayerData.transactions) {
				if (showDebugs) Debug.Log("Overriding local save data with cloud data");

				//Update Cloud Stamina Timer
				if (cloudData.lastStaminaEvent != string.Empty && cloudData.lastStaminaEvent != null) {
					double elapsedTime = 0;
					// Stamina on the cloud copy is as of its last save, so the gains counted since
					// its stored stamina timestamp are added before it replaces the local record.
					int staminaGainCount = StaminaManager.Instance.CalculateStaminaGainsFromDateTime(
						TimeTools.ConvertStringToDateTime(cloudData.lastStaminaEvent), 
						GameSettings.secondsPerStaminaGain, 
						out elapsedTime
					);

					// Example: cloud stamina 27, 5 gains and a maximum of 30 give 30; the result
					// is also floored at 0.
					cloudData.stamina = Mathf.Clamp(cloudData.stamina + staminaGainCount, 0, GameSettings.maxStamina);

					// The timestamp moves only when at least one gain was counted, to the current
					// unbiased time minus the elapsedTime the calculation returned. With zero
					// gains the stored timestamp stays as loaded.
					if (staminaGainCount > 0) {
						DateTime now = UnbiasedTime.Instance.Now();
						now = now.Subtract(TimeSpan.FromSeconds(elapsedTime));
						cloudData.lastStaminaEvent = TimeTools.ConvertDateTimeToString(now);
					}

					//Update Cloud Special Stamina Timer
					if (SpecialEventManager.Instance.State == SpecialEventStatus.Active ||
                        DominationEventManager.Instance.state == DominationStatus.Active) {

						double elapsedSpecialTime = 0;
						int specialStaminaGainCount = StaminaManager.Instance.CalculateStaminaGainsFromDateTime(
							TimeTools.ConvertStringToDateTime(cloudData.lastSpecialStaminaEvent), 
							GameSettings.secondsPerSpecialStaminaGain, 
							out elapsedSpecialTime
						);

						cloudData.specialStamina = Mathf.Clamp(cloudData.specialStamina + specialStaminaGainCount, 0, GameSettings.maxSpecialStamina);

						if (specialStaminaGainCount > 0) {
							DateTime now = UnbiasedTime.Instance.Now();
							now = now.Subtract(TimeSpan.FromSeconds(elapsedSpecialTime));
							cloudData.lastSpecialStaminaEvent = TimeTools.ConvertDateTimeToString(now);
						}

					}
					activePlayerData = cloudData;
				}

				playerResourcesRenderer.UpdateResourceRenderer();
                // Writes the chosen cloud record locally and makes it the cache, even when the
                // stamina branch above was skipped. This also bumps its transaction count and
                // uploads it again.
                SavePlayerData(cloudData);
			}
		} else {

			if (showDebugs) Debug.Log("No Cloud Data");
            // With no cloud save, the local record is saved, which raises its count and sends it
            // up.
            SavePlayerData(activePlayerData);
            
		}

        // These run on every path, including when the local record was kept and nothing was saved.
        StaminaManager.Instance.StartStaminaTimer();
        PlayFabManager.Instance.ReportResolution();
	}
    #endregion
    #endregion

    #region Player Stuffs

    /// <summary>
    /// With overwrite false, newLevel is added. Example: level 4 plus 1 gives 5.
    /// </summary>
    public void SavePlayerLevel(int newLevel, bool overwrite) {
		if (activePlayerData == null) LoadPlayerData();

		if (overwrite) {
			activePlayerData.playerLevel = newLevel;
		} else {
			activePlayerData.playerLevel += newLevel;
		}

		SavePlayerData(activePlayerData);

		if (OnLevelUp != null) OnLevelUp();
	}

	public int GetPlayerLevel() {
		if (activePlayerData == null) LoadPlayerData();

		return activePlayerData.playerLevel;
	}

	/// <summary>
	/// Additions stop once the level reaches the last curve index. Example: with 10 curve entries,
	/// levels 0–8 gain exp and level 9 ignores additions. Overwrite always applies, and the record
	/// is saved in every case.
	/// </summary>
	public void SavePlayerExp(int newExp, bool overwrite = false) {
		if (activePlayerData == null) LoadPlayerData();

		if (overwrite) {
			activePlayerData.playerExp = newExp;
		} else if (GetPlayerLevel() < playerLevelUpCurve.expRequired.Count - 1) {
			activePlayerData.playerExp += newExp;
		}

		SavePlayerData(activePlayerData);
	}

	public int GetPlayerExp() {
		if (activePlayerData == null) LoadPlayerData();

		return activePlayerData.playerExp;
	}

	public void SavePlayerGold(int newGold, bool overwrite = false) {
		if (activePlayerData == null) LoadPlayerData();

		// Negative amounts count as spending and are reported with their magnitude before the
		// balance changes; -150 reports "150". No lower bound is applied to the balance.
		if (newGold < 0) PlayerActionTracker.Instance.ReportAction(PlayerAction.OnSpendCoin, Mathf.Abs(newGold).ToString());

		if (overwrite) {
			activePlayerData.gold = newGold;
		} else {
			activePlayerData.gold += newGold;
		}

		SavePlayerData(activePlayerData);

		// The update is reported after the save, so listeners read the new balance.
		PlayerActionTracker.Instance.ReportAction(PlayerAction.OnUpdateGold);
	}

	/// <summary>
	/// Follows the same overwrite/add rule as gold, with no spending report and no bounds.
	/// </summary>
	public void SavePlayerCrystal(int newCrystal, bool overwrite = false) {
		if (activePlayerData == null) LoadPlayerData();

		if (overwrite) {
			activePlayerData.crystals = newCrystal;
		} else {
			activePlayerData.crystals += newCrystal;
		}

		SavePlayerData(activePlayerData);
	}

	public int GetPlayerGold() {
		if (activePlayerData == null) LoadPlayerData();

		return activePlayerData.gold;
	}

	public int GetPlayerCrystal() {
		if (activePlayerData == null) LoadPlayerData();

		return activePlayerData.crystals;
	}

    public void SavePlayerProgress(int newProgress, bool add) {
		if (activePlayerData == null) LoadPlayerData();

		// Only additions are reported, with the new running total rather than the added amount.
		if(add) {
            activePlayerData.progress += newProgress;
            PlayerActionTracker.Instance.ReportAction(PlayerAction.OnPlayerProgress, activePlayerData.progress.ToString());
        }
		else
            activePlayerData.progress = newProgress;

		SavePlayerData(activePlayerData);

		if (OnProgress != null) OnProgress();
	}

    public int GetPlayerProgress() {
        if (activePlayerData == null) LoadPlayerData();

        return activePlayerData.progress;
    }

    /// <summary>
    /// Grows the claim list with false entries up to index, then marks that entry. Example: 2
    /// entries and index 4 give a list of 5 with indexes 2 and 3 left false.
    /// </summary>
    public void SaveStarRewardClaimed(int index) {
		if (activePlayerData == null) LoadPlayerData();

		if (activePlayerData.starRewardClaimed.Count <= index) {
			ResizeList(activePlayerData.starRewardClaimed, index + 1);
		}

		activePlayerData.starRewardClaimed[index] = true;

		SavePlayerData(activePlayerData);
	}

	/// <summary>
	/// Overwrites the level's count rather than keeping the best result, so a lower score replaces
	/// a higher one.
	/// </summary>
	public void SaveStars(int starCount, int chapterIndex, int levelIndex) {
		if (showDebugs) Debug.Log("Saving stars at Chapter " + chapterIndex.ToString() + ", Level " + levelIndex.ToString() + ", Star Count " + starCount.ToString());
		if (activePlayerData == null) LoadPlayerData();

		// ResizeList pads with default, which is null for ChapterStars. Every new slot, including
		// gaps before chapterIndex, therefore gets a fresh object with an empty level list.
		// Example: 1 chapter and chapterIndex 2 fill slots 1 and 2.
		if (activePlayerData.chapterStars.Count <= chapterIndex) {
			int oldChapterCount = activePlayerData.chapterStars.Count;
			ResizeList(activePlayerData.chapterStars, chapterIndex + 1);
			if (showDebugs) Debug.Log("Resized chapter to " + activePlayerData.chapterStars.Count);
			for (int i = oldChapterCount; i <= chapterIndex; ++i) {
				activePlayerData.chapterStars[i] = new ChapterStars();
				activePlayerData.chapterStars[i].levelStarsCount = new List<int>();
			}
		}

		if (activePlayerData.chapterStars[chapterIndex].levelStarsCount.Count <= levelIndex) {
			// New level slots are padded with 0 stars.
			ResizeList(activePlayerData.chapterStars[chapterIndex].levelStarsCount, levelIndex + 1);
		}
		activePlayerData.chapterStars[chapterIndex].levelStarsCount[levelIndex] = starCount;

		// totalPlayerStars is read after the in-memory change and before the write, so the
		// reported total already includes this level's new count.
		PlayerActionTracker.Instance.ReportAction(PlayerAction.OnEarnStar, totalPlayerStars.ToString());

		SavePlayerData(activePlayerData);
	}

	/// <summary>
	/// Needs a loaded record, since there is no lazy load. Out-of-range indexes grow the list in
	/// memory and return false; that growth reaches disk only with a later save.
	/// </summary>
	public bool GetStarRewardClaimState(int index) {
		if (activePlayerData.starRewardClaimed.Count <= index) {
			ResizeList(activePlayerData.starRewardClaimed, index + 1);
		}

		return activePlayerData.starRewardClaimed[index];
	}

	/// <summary>
	/// Chapters or levels never recorded count as 0 stars instead of failing.
	/// </summary>
	public int GetPlayerStarsForLevel(int chapterIndex, int levelIndex) {
		if (activePlayerData == null) LoadPlayerData();

		if (chapterIndex >= activePlayerData.chapterStars.Count) {
			return 0;
		} else if (levelIndex >= activePlayerData.chapterStars[chapterIndex].levelStarsCount.Count) {
			return 0;
		} else {
			return activePlayerData.chapterStars[chapterIndex].levelStarsCount[levelIndex];
		}

	}

	/// <summary>
	/// Sums one chapter's level counts; an unrecorded chapter gives 0.
	/// </summary>
	public int GetPlayerStarsForChapter(int chapterIndex) {
		int starCount = 0;

		if (activePlayerData == null) LoadPlayerData();

		if (chapterIndex >= activePlayerData.chapterStars.Count) {
			return 0;
		}

		for (int i = 0; i < activePlayerData.chapterStars[chapterIndex].levelStarsCount.Count; ++i) {
			starCount += activePlayerData.chapterStars[chapterIndex].levelStarsCount[i];
		}

		return starCount;
	}

	/// <summary>
	/// Recomputed over every chapter and level on each read, so it always reflects the cache.
	/// </summary>
	public int totalPlayerStars {
		get {
			int totalStarsObtained = 0;

			if (activePlayerData == null) LoadPlayerData();

			for (int i = 0; i < activePlayerData.chapterStars.Count; ++i) {
				for (int j = 0; j < activePlayerData.chapterStars[i].levelStarsCount.Count; ++j) {
					totalStarsObtained += activePlayerData.chapterStars[i].levelStarsCount[j];
				}
			}

			return totalStarsObtained;
		}
	}

	/// <summary>
	/// Unlike the other setters, the flag here means add when true and overwrite when false.
	/// </summary>
	public void SavePlayerKeys(int newKeys, bool add) {
		if (activePlayerData == null) LoadPlayerData();

		if (add) {
			activePlayerData.keys += newKeys;
		} else {
			activePlayerData.keys = newKeys;
		}

		SavePlayerData(activePlayerData);
	}

	public int GetPlayerKeys() {
		if (activePlayerData == null) LoadPlayerData();

		return activePlayerData.keys;
	}

	/// <summary>
	/// Stores the full timestamp as text through TimeTools, without the day truncation the daily
	/// setters apply.
	/// </summary>
	public void SaveStaminaEvent(DateTime time) {
		if (activePlayerData == null) LoadPlayerData();

		activePlayerData.lastStaminaEvent = TimeTools.ConvertDateTimeToString(time);
		SavePlayerData(activePlayerData);
	}

	public void SaveSpecialStaminaEvent(DateTime time) {
		if (activePlayerData == null) LoadPlayerData();

		activePlayerData.lastSpecialStaminaEvent = TimeTools.ConvertDateTimeToString(time);
		SavePlayerData(activePlayerData);
	}

	/// <summary>
	/// Any operation besides Addition and Subtract overwrites. The result is floored at 0 but not
	/// capped, so additions can pass the maximum. A Subtract reports the requested amount even if
	/// floored: stamina 3 minus 5 stores 0 and reports "5".
	/// </summary>
	public void SaveStamina(int value, Operation op) {
		if (activePlayerData == null) LoadPlayerData();

		int start = activePlayerData.stamina;

		switch (op) {
			case Operation.Addition:
				start += value;
				break;
			case Operation.Subtract:
				start -= value;
				break;
			case Operation.Overwrite:
				start = value;
				break;
			default:
				start = value;
				break;
		}

		if (start < 0) start = 0;

		if (op == Operation.Subtract) PlayerActionTracker.Instance.ReportAction(PlayerAction.OnUseStamina, value.ToString());

		activePlayerData.stamina = start;

		SavePlayerData(activePlayerData);
	}

	/// <summary>
	/// The result is clamped to 0..GameSettings.maxSpecialStamina. Example: 4 plus 3 with a maximum
	/// of 5 stores 5.
	/// </summary>
	public void SaveSpecialStamina(int value, Operation op) {
		if (activePlayerData == null) LoadPlayerData();

		int start = activePlayerData.specialStamina;

		switch (op) {
			case Operation.Addition:
				start += value;
				break;
			case Operation.Subtract:
				start -= value;
				break;
			case Operation.Overwrite:
				start = value;
				break;
			default:
				start = value;
				break;
		}

		if (start < 0) start = 0;
		if (start > GameSettings.maxSpecialStamina) start = GameSettings.maxSpecialStamina;

		if (op == Operation.Subtract) {
			// GetPlayerSpecialStamina still returns the old value because the new one is assigned
			// below, so spending from a full bar starts the regen timer now. Example: max 5,
			// stamina 5, subtract 1 stamps the time, then saves 4. SaveSpecialStaminaEvent writes
			// on its own, so this path saves twice.
			if (GetPlayerSpecialStamina() >= GameSettings.maxSpecialStamina) {
				StaminaManager.Instance.lastSpecialEvent = UnbiasedTime.Instance.Now();
				SaveSpecialStaminaEvent(UnbiasedTime.Instance.Now());
			}

			PlayerActionTracker.Instance.ReportAction(PlayerAction.OnUseStamina, value.ToString());
		}

		activePlayerData.specialStamina = start;

		SavePlayerData(activePlayerData);
	}

	/// <summary>
	/// Floored at 0. GetPlayerMaxStamina does not read this stored field.
	/// </summary>
	public void SaveMaxStamina(int value, Operation op) {
		if (activePlayerData == null) LoadPlayerData();

		int start = activePlayerData.maxStamina;

		switch (op) {
			case Operation.Addition:
				start += value;
				break;
			case Operation.Subtract:
				start -= value;
				break;
			case Operation.Overwrite:
				start = value;
				break;
			default:
				start = value;
				break;
		}

		if (start < 0) start = 0;

		activePlayerData.maxStamina = start;

		SavePlayerData(activePlayerData);
	}

	/// <summary>
	/// Returns default(DateTime) when nothing is stored, which callers can test for.
	/// </summary>
	public DateTime GetLastStaminaEvent() {
		if (activePlayerData == null) LoadPlayerData();

		DateTime temp = new DateTime();
		if (activePlayerData.lastStaminaEvent != string.Empty && activePlayerData.lastStaminaEvent != "") {
			temp = TimeTools.ConvertStringToDateTime(activePlayerData.lastStaminaEvent);
		}

		return temp;
	}

	public DateTime GetLastSpecialStaminaEvent() {
		if (activePlayerData == null) LoadPlayerData();

		DateTime temp = new DateTime();
		if (activePlayerData.lastSpecialStaminaEvent != string.Empty && activePlayerData.lastSpecialStaminaEvent != "" && activePlayerData.lastSpecialStaminaEvent != null) {
			temp = TimeTools.ConvertStringToDateTime(activePlayerData.lastSpecialStaminaEvent);
		}

		return temp;
	}

	public int GetPlayerStamina() {
		if (activePlayerData == null) LoadPlayerData();

		return activePlayerData.stamina;
	}

	/// <summary>
	/// Returns the settings value while a GameSettings instance exists and 30 otherwise; the record
	/// only gets loaded and is not consulted.
	/// </summary>
	public int GetPlayerMaxStamina() {
		if (activePlayerData == null) LoadPlayerData();

		if (GameSettings.Instance != null) {
			return GameSettings.maxStamina;
		} else {
			return 30;
		}
		
	}

	public int GetPlayerSpecialStamina() {
		if (activePlayerData == null) LoadPlayerData();

		return activePlayerData.specialStamina;
	}
    #endregion


    #region Event Progressions
    public int GetEventProgress() {
        if (activePlayerData == null) LoadPlayerData();

        return activePlayerData.eventProgress;
    }

	public string GetLastEventName() {
		if (activePlayerData == null) LoadPlayerData();

		return activePlayerData.lastEventName;
	}

	public string GetLastMobBossName() {
		if (activePlayerData == null) LoadPlayerData();

		return activePlayerData.lastMobBoss;
	}

	/// <summary>
	/// Returns the stored list itself, so the caller's changes alter the cache and reach disk with
	/// the next save.
	/// </summary>
	public List<bool> GetClaimedPrizeTiers() {
        if (activePlayerData == null) LoadPlayerData();

        return activePlayerData.claimedPrizeTiers;
    }

    /// <summary>
    /// Floored at 0; any unlisted operation overwrites.
    /// </summary>
    public void SaveEventProgress(int value, Operation op) {
        if (activePlayerData == null) LoadPlayerData();

        int start = activePlayerData.eventProgress;

        switch (op) {
            case Operation.Addition:
                start += value;
                break;

            case Operation.Subtract:
                start -= value;
                break;

            case Operation.Overwrite:
                start = value;
                break;
            default:
                start = value;
                break;
        }

        if (start < 0) start = 0;

        activePlayerData.eventProgress = start;

        SavePlayerData(activePlayerData);
    }

    public void SaveMobBossName(string mobBossName) {
        if (activePlayerData == null) LoadPlayerData();

        activePlayerData.lastMobBoss = mobBossName;

        SavePlayerData(activePlayerData);
    }

    /// <summary>
    /// Keeps the caller's list reference rather than a copy.
    /// </summary>
    public void SaveClaimedPrizeTier(List<bool> claimList) {
        if (activePlayerData == null) LoadPlayerData();

        activePlayerData.claimedPrizeTiers = claimList;

        SavePlayerData(activePlayerData);
    }

	public void SaveLastEventName(string eventName) {
		if (activePlayerData == null) LoadPlayerData();

		activePlayerData.lastEventName = eventName;

		SavePlayerData(activePlayerData);
	}
    #endregion

    //Save and Load promo start time
    public void SavePromoStartTime(DateTime time) {
        // Stores the full timestamp; GetPromoStartTime gives default(DateTime) until this is
        // called.
        if (activePlayerData == null) LoadPlayerData();

        activePlayerData.promoStartTime = TimeTools.ConvertDateTimeToString(time);

        SavePlayerData(activePlayerData);
    }

    public void SavePromoBegan(bool state) {
        if (activePlayerData == null) LoadPlayerData();

        activePlayerData.promoBegan = state;

        SavePlayerData(activePlayerData);
    }

    /// <summary>
    /// Returns default(DateTime) when no start time is stored.
    /// </summary>
    public DateTime GetPromoStartTime() {
        if (activePlayerData == null) LoadPlayerData();

        DateTime temp = new DateTime();
        if (activePlayerData.promoStartTime != string.Empty && activePlayerData.promoStartTime != "") {
            temp = TimeTools.ConvertStringToDateTime(activePlayerData.promoStartTime);
        }

        return temp;
    }

    public bool GetPromoBegan() {
        if (activePlayerData == null) LoadPlayerData();

        return activePlayerData.promoBegan;
    }

    public void SavePeriodicRewardEvent(DateTime time) {
        if (activePlayerData == null) LoadPlayerData();

        activePlayerData.lastPeriodicRewardEvent = TimeTools.ConvertDateTimeToString(time);
        SavePlayerData(activePlayerData);
    }

    public void SaveAdEvent(DateTime time) {
        if (activePlayerData == null) LoadPlayerData();

        activePlayerData.lastAdEvent = TimeTools.ConvertDateTimeToString(time);
        SavePlayerData(activePlayerData);
    }

    public DateTime GetLastPeriodicRewardEvent() {
        if (activePlayerData == null) LoadPlayerData();

        DateTime temp = new DateTime();
        if (activePlayerData.lastPeriodicRewardEvent != string.Empty && activePlayerData.lastPeriodicRewardEvent != "") {
            temp = TimeTools.ConvertStringToDateTime(activePlayerData.lastPeriodicRewardEvent);
        }

        return temp;
    }

    public DateTime GetLastAdEvent() {
        if (activePlayerData == null) LoadPlayerData();

        DateTime temp = new DateTime();
        if (activePlayerData.lastAdEvent != string.Empty && activePlayerData.lastAdEvent != "") {
            temp = TimeTools.ConvertStringToDateTime(activePlayerData.lastAdEvent);
        }

        return temp;
    }

    /// <summary>
    /// Keeps the exact time given, with no truncation to the day.
    /// </summary>
    public void SetRewardDoublerRefreshDate(DateTime dateTime)
    {
        if (activePlayerData == null)
            LoadPlayerData();

        activePlayerData.lastRewardDoublerRefreshDate = TimeTools.ConvertDateTimeToString(dateTime);

        SavePlayerData(activePlayerData);
    }

    public DateTime GetLastRewardDoublerRefreshDate()
    {
        if (activePlayerData == null)
            LoadPlayerData();

        DateTime temp = new DateTime();
        // Null, empty and whitespace-only values all count as unset and give default(DateTime).
        if (!string.IsNullOrWhiteSpace(activePlayerData.lastRewardDoublerRefreshDate))
        {
            temp = TimeTools.ConvertStringToDateTime(activePlayerData.lastRewardDoublerRefreshDate);
        }

        return temp;
    }

    /// <summary>
    /// No bounds are applied, so Subtract can go negative. Operations other than the three listed
    /// leave the value unchanged but still save.
    /// </summary>
    public void SetRewardDoublerUsed(int value, Operation operation)
    {
        if (activePlayerData == null)
            LoadPlayerData();

        switch (operation)
        {
            case Operation.Overwrite:
                activePlayerData.rewardDoublerUsed = value;
                break;

            case Operation.Subtract:
                activePlayerData.rewardDoublerUsed -= value;
                break;

            case Operation.Addition:
                activePlayerData.rewardDoublerUsed += value;
                break;
        }

        SavePlayerData(activePlayerData);
    }

    public int GetRewardDoublerUsed()
    {
        if (activePlayerData == null)
            LoadPlayerData();

        return activePlayerData.rewardDoublerUsed;
    }

    #region Social Media
    /// <summary>
    /// A one-way flag; nothing in this class sets it back to false.
    /// </summary>
    public void SaveFacebookVisit() {
        if (activePlayerData == null) LoadPlayerData();

        activePlayerData.facebookVisited = true;

        SavePlayerData(activePlayerData);
    }

    public bool hasVisitedFacebook {
        get {
            if (activePlayerData == null) LoadPlayerData();

            return activePlayerData.facebookVisited;
        }
    }
    #endregion

    #region Daily Cards
    /// <summary>
    /// Stamps the start of the given day by subtracting the hours, minutes and seconds;
    /// milliseconds remain. Example: 14:30:15.250 becomes 00:00:00.250 of the same day. Other shop
    /// types change nothing but still save.
    /// </summary>
    public void SaveDailyShopEvent(DateTime time, DailyShopType shopType) {
		if (activePlayerData == null) LoadPlayerData();

		DateTime tempTime = time;
		TimeSpan timeSpan = new TimeSpan(
			tempTime.Hour, 
			tempTime.Minute, 
			tempTime.Second
		);
		tempTime = tempTime.Subtract(timeSpan);

        switch (shopType) {
            case DailyShopType.Hero:
		        activePlayerData.lastDailyCardsEvent = TimeTools.ConvertDateTimeToString(tempTime);
                break;

            case DailyShopType.Loot:
                activePlayerData.lastDailyLootEvent = TimeTools.ConvertDateTimeToString(tempTime);
                break;
        }

		SavePlayerData(activePlayerData);
	}

	/// <summary>
	/// Returns default(DateTime) when the chosen shop has no stored time or the shop type is
	/// neither Hero nor Loot.
	/// </summary>
	public DateTime GetLastDailyCardsEvent(DailyShopType shopType) {
		if (activePlayerData == null) LoadPlayerData();

		DateTime temp = new DateTime();
        switch (shopType) {
            case DailyShopType.Hero:
                if (activePlayerData.lastDailyCardsEvent != string.Empty && activePlayerData.lastDailyCardsEvent != "") {
                    temp = TimeTools.ConvertStringToDateTime(activePlayerData.lastDailyCardsEvent);
                }
                break;

            case DailyShopType.Loot:
                if (!string.IsNullOrEmpty(activePlayerData.lastDailyLootEvent) && activePlayerData.lastDailyLootEvent != "") {
                    temp = TimeTools.ConvertStringToDateTime(activePlayerData.lastDailyLootEvent);
                }
                break;
        }

		return temp;
	}

	/// <summary>
	/// Stores the caller's list reference for the chosen shop; other shop types only trigger a
	/// save.
	/// </summary>
	public void SetDailyCards(List<string> dailyCards, DailyShopType shopType) {
        if (activePlayerData == null)
            LoadPlayerData();

        switch (shopType)
        {
            case DailyShopType.Hero:
                activePlayerData.currentDailyCards = dailyCards;
                break;

            case DailyShopType.Loot:
                activePlayerData.currentDailyLoot = dailyCards;
                break;
        }

        SavePlayerData(activePlayerData);
    }

	/// <summary>
	/// Hero returns the stored list even when empty. Loot, and any other type through default,
	/// returns the stored list when it has entries. Otherwise it returns a fresh, unsaved random
	/// pick of one common, one rare and one epic loot, which can differ on every call until
	/// SetDailyCards stores a list.
	/// </summary>
	public List<string> GetDailyCards(DailyShopType shopType) {
		if (activePlayerData == null) LoadPlayerData();

        switch (shopType) {
            case DailyShopType.Hero:
                return activePlayerData.currentDailyCards;

            case DailyShopType.Loot:
            default:
                if (activePlayerData.currentDailyLoot.Count > 0) {
                    return activePlayerData.currentDailyLoot;
                } else {
                    return new List<string> {
                        GameSettings.commonLoot[UnityEngine.Random.Range(0, GameSettings.commonLoot.Count)].ToString(),
                        GameSettings.rareLoot[UnityEngine.Random.Range(0, GameSettings.rareLoot.Count)].ToString(),
                        GameSettings.epicLoot[UnityEngine.Random.Range(0, GameSettings.epicLoot.Count)].ToString()
                    };
                }
        }
	}

	/// <summary>
	/// Hero and Loot keep separate per-rarity counters. Other rarities or operations leave every
	/// counter unchanged but still save, and Subtract is not floored here.
	/// </summary>
	public void SaveDailyCardPurchased(Rarity rarity, int quantity, Operation op, DailyShopType shopType) {
		if (activePlayerData == null) LoadPlayerData();

        switch (shopType) {
            case DailyShopType.Hero:
		        switch (rarity) {
			        case Rarity.COMMON:
				        if (op == Operation.Addition) {
					        activePlayerData.commonDailyCardsPurchased += quantity;
				        } else if (op == Operation.Subtract) {
					        activePlayerData.commonDailyCardsPurchased -= quantity;
				        } else if (op == Operation.Overwrite) {
					        activePlayerData.commonDailyCardsPurchased = quantity;
				        }
				        break;
			        case Rarity.RARE:
				        if (op == Operation.Addition) {
					        activePlayerData.rareDailyCardsPurchased += quantity;
				        } else if (op == Operation.Subtract) {
					        activePlayerData.rareDailyCardsPurchased -= quantity;
				        } else if (op == Operation.Overwrite) {
					        activePlayerData.rareDailyCardsPurchased = quantity;
				        }
				        break;
			        case Rarity.EPIC:
				        if (op == Operation.Addition) {
					        activePlayerData.epicDailyCardsPurchased += quantity;
				        } else if (op == Operation.Subtract) {
					        activePlayerData.epicDailyCardsPurchased -= quantity;
				        } else if (op == Operation.Overwrite) {
					        activePlayerData.epicDailyCardsPurchased = quantity;
				        }
				        break;
		        }
                break;

            case DailyShopType.Loot:
                switch (rarity) {
                    case Rarity.COMMON:
                        if (op == Operation.Addition) {
                            activePlayerData.commonDailyLootPurchased += quantity;
                        } else if (op == Operation.Subtract) {
                            activePlayerData.commonDailyLootPurchased -= quantity;
                        } else if (op == Operation.Overwrite) {
                            activePlayerData.commonDailyLootPurchased = quantity;
                        }
                        break;
                    case Rarity.RARE:
                        if (op == Operation.Addition) {
                            activePlayerData.rareDailyLootPurchased += quantity;
                        } else if (op == Operation.Subtract) {
                            activePlayerData.rareDailyLootPurchased -= quantity;
                        } else if (op == Operation.Overwrite) {
                            activePlayerData.rareDailyLootPurchased = quantity;
                        }
                        break;
                    case Rarity.EPIC:
                        if (op == Operation.Addition) {
                            activePlayerData.epicDailyLootPurchased += quantity;
                        } else if (op == Operation.Subtract) {
                            activePlayerData.epicDailyLootPurchased -= quantity;
                        } else if (op == Operation.Overwrite) {
                            activePlayerData.epicDailyLootPurchased = quantity;
                        }
                        break;
                }
                break;
        }

		SavePlayerData(activePlayerData);
	}

	/// <summary>
	/// The stored count is clamped to 0..the matching cost list length. Example: 7 recorded with 5
	/// costs returns 5, and a negative count returns 0. Unlisted rarities or shop types return 0.
	/// </summary>
	public int GetDailyCardsPurchased(Rarity rarity, DailyShopType shopType) {
		if (activePlayerData == null) LoadPlayerData();

		int returnVal = 0;

        switch (shopType) {
            case DailyShopType.Hero:
		        switch (rarity) {
			        case Rarity.COMMON:
				        returnVal = Mathf.Clamp(activePlayerData.commonDailyCardsPurchased, 0, GameSettings.commonCardCostList.Count);
				        break;
			        case Rarity.RARE:
				        returnVal = Mathf.Clamp(activePlayerData.rareDailyCardsPurchased, 0, GameSettings.rareCardCostList.Count);
				        break;
			        case Rarity.EPIC:
				        returnVal = Mathf.Clamp(activePlayerData.epicDailyCardsPurchased, 0, GameSettings.epicCardCostList.Count);
				        break;
		        }
                break;

            case DailyShopType.Loot:
                switch (rarity) {
                    case Rarity.COMMON:
                        returnVal = Mathf.Clamp(activePlayerData.commonDailyLootPurchased, 0, GameSettings.commonLootCostList.Count);
                        break;
                    case Rarity.RARE:
                        returnVal = Mathf.Clamp(activePlayerData.rareDailyLootPurchased, 0, GameSettings.rareLootCostList.Count);
                        break;
                    case Rarity.EPIC:
                        returnVal = Mathf.Clamp(activePlayerData.epicDailyLootPurchased, 0, GameSettings.epicLootCostList.Count);
                        break;
                }
                break;
        }

		return returnVal;
	}

	/// <summary>
	/// Needs a loaded record, since there is no lazy load. Unlisted shop types or operations change
	/// nothing but still save.
	/// </summary>
	public void SetDailyCardRefreshes(int value, Operation operation, DailyShopType shopType) {
        switch (shopType) {
            case DailyShopType.Hero:
                switch (operation) {
                    case Operation.Overwrite:
                        activePlayerData.dailyHeroRefreshes = value;
                        break;

                    case Operation.Subtract:
                        activePlayerData.dailyHeroRefreshes -= value;
                        break;

                    case Operation.Addition:
                        activePlayerData.dailyHeroRefreshes += value;
                        break;
                }
                break;

            case DailyShopType.Loot:
                switch (operation) {
                    case Operation.Overwrite:
                        activePlayerData.dailyLootRefreshes = value;
                        break;

                    case Operation.Subtract:
                        activePlayerData.dailyLootRefreshes -= value;
                        break;

                    case Operation.Addition:
                        activePlayerData.dailyLootRefreshes += value;
                        break;
                }
                break;
        }

        SavePlayerData(activePlayerData);
	}

	/// <summary>
	/// Unknown shop types fall back to the hero count.
	/// </summary>
	public int GetDailyCardRefreshes(DailyShopType shopType) {
		switch (shopType) {
            case DailyShopType.Hero:
                return activePlayerData.dailyHeroRefreshes;

            case DailyShopType.Loot:
                return activePlayerData.dailyLootRefreshes;
        }

        return activePlayerData.dailyHeroRefreshes;
	}
	#endregion

    #region Event Item Purchase
    /// <summary>
    /// Clears the list only in memory; the empty list reaches disk with the next save of any field.
    /// </summary>
    public void ResetEventItemsPurchased() {
        activePlayerData.eventItemsPurchased = new List<int>();
    }

    /// <summary>
    /// Pads with zeros, then adds quantity to the slot. Example: an empty list with index 2 and
    /// quantity 3 becomes [0, 0, 3].
    /// </summary>
    public void SaveEventItemsPurchased(int index, int quantity) {
        if (activePlayerData == null) LoadPlayerData();
        if (index >= activePlayerData.eventItemsPurchased.Count) {
            ResizeList<int>(activePlayerData.eventItemsPurchased, index + 1);
        }
        activePlayerData.eventItemsPurchased[index] += quantity;

        SavePlayerData(activePlayerData);
    }

    /// <summary>
    /// Indexes never recorded report 0 purchases.
    /// </summary>
    public int GetEventItemsPurchased(int index) {
        if (activePlayerData == null) LoadPlayerData();
        if (index >= activePlayerData.eventItemsPurchased.Count) {
            return 0;
        }
        return activePlayerData.eventItemsPurchased[index];
    }
    #endregion

    #region Daily Login
    /// <summary>
    /// Stores the start of the given day, with seconds and below removed as in SaveDailyShopEvent.
    /// The cyan log runs regardless of showDebugs.
    /// </summary>
    public void SaveDailyRewardsEvent(DateTime time) {
		if (activePlayerData == null) LoadPlayerData();

		DateTime tempTime = time;
		TimeSpan timeSpan = new TimeSpan(
			tempTime.Hour, 
			tempTime.Minute, 
			tempTime.Second
		);
		tempTime = tempTime.Subtract(timeSpan);
		activePlayerData.lastDailyRewardEvent = TimeTools.ConvertDateTimeToString(tempTime);

		SavePlayerData(activePlayerData);
		Debug.Log(string.Format("<color=cyan>New Time: {0}</color>", tempTime));
	}

	public DateTime GetLastDailyRewardsEvent() {
		if (activePlayerData == null) LoadPlayerData();

		DateTime temp = new DateTime();
		if (activePlayerData.lastDailyRewardEvent != string.Empty && activePlayerData.lastDailyRewardEvent != "") {
			temp = TimeTools.ConvertStringToDateTime(activePlayerData.lastDailyRewardEvent);
		}

		return temp;
	}

	/// <summary>
	/// Keeps the caller's list reference; GetDailyRewardsData hands that same list back.
	/// </summary>
	public void SaveDailyRewardsData(List<Reward> _rewards) {
		if (activePlayerData == null) LoadPlayerData();

		activePlayerData.dailyRewardsData = _rewards;

		SavePlayerData(activePlayerData);
	}

	public List<Reward> GetDailyRewardsData() {
		if (activePlayerData == null) LoadPlayerData();

		return activePlayerData.dailyRewardsData;
	}

	public void SaveDailyRewardsClaimed(int _claimed) {
		if (activePlayerData == null) LoadPlayerData();

		activePlayerData.dailyRewardsClaimed = _claimed;

		SavePlayerData(activePlayerData);
	}

	public int GetDailyRewardsClaimed() {
		if (activePlayerData == null) LoadPlayerData();

		return activePlayerData.dailyRewardsClaimed;
	}
	#endregion

	#region Enigmatron
	/// <summary>
	/// Uses the same truncation to the start of the day as the daily reward timestamp.
	/// </summary>
	public void SaveEnigmatronEvent(DateTime time) {
		if (activePlayerData == null) LoadPlayerData();

		DateTime tempTime = time;
		TimeSpan timeSpan = new TimeSpan(
			tempTime.Hour,
			tempTime.Minute,
			tempTime.Second
		);
		tempTime = tempTime.Subtract(timeSpan);
		activePlayerData.lastEnigmatronEvent = TimeTools.ConvertDateTimeToString(tempTime);

		SavePlayerData(activePlayerData);
		Debug.Log(string.Format("<color=cyan>New Time: {0}</color>", tempTime));
	}

	public DateTime GetLastEnigmatronEvent() {
		if (activePlayerData == null) LoadPlayerData();

		DateTime temp = new DateTime();
		if (activePlayerData.lastEnigmatronEvent != string.Empty && activePlayerData.lastEnigmatronEvent != "" && activePlayerData.lastEnigmatronEvent != null) {
			temp = TimeTools.ConvertStringToDateTime(activePlayerData.lastEnigmatronEvent);
		}

		return temp;
	}

	public void SaveEnigmatronData(List<Reward> _rewards) {
		if (activePlayerData == null) LoadPlayerData();

		activePlayerData.enigmatronData = _rewards;

		SavePlayerData(activePlayerData);
	}

	public List<Reward> GetEnigmatronData() {
		if (activePlayerData == null) LoadPlayerData();

		return activePlayerData.enigmatronData;
	}

	public void SaveEnigmatronRolled(int _rolled) {
		if (activePlayerData == null) LoadPlayerData();

		activePlayerData.enigmatronRolled = _rolled;

		SavePlayerData(activePlayerData);
	}

	public int GetEnigmatronRolled() {
		if (activePlayerData == null) LoadPlayerData();

		return activePlayerData.enigmatronRolled;
	}


    #endregion
    #region Hidden Stuffs

    /// <summary>
    /// Needs a loaded record, and returns the stored list itself rather than a copy.
    /// </summary>
    public List<HiddenStuff> GetHiddenStuffList() {
        return activePlayerData.hiddenStuffs;
    }

    /// <summary>
    /// Uses the same truncation to the start of the day as the other daily timestamps.
    /// </summary>
    public void SaveHiddenStuffEvent(DateTime time) {
		if (activePlayerData == null) LoadPlayerData();

		DateTime tempTime = time;
		TimeSpan timeSpan = new TimeSpan(
			tempTime.Hour,
			tempTime.Minute,
			tempTime.Second
		);
		tempTime = tempTime.Subtract(timeSpan);
		activePlayerData.lastHiddenStuffHuntEvent = TimeTools.ConvertDateTimeToString(tempTime);

		SavePlayerData(activePlayerData);
		Debug.Log(string.Format("<color=cyan>New Time: {0}</color>", tempTime));
	}

	public DateTime GetLastHiddenStuffEvent() {
		if (activePlayerData == null) LoadPlayerData();

		DateTime temp = new DateTime();
		if (activePlayerData.lastHiddenStuffHuntEvent != string.Empty && activePlayerData.lastHiddenStuffHuntEvent != "") {
			temp = TimeTools.ConvertStringToDateTime(activePlayerData.lastHiddenStuffHuntEvent);
		}

		return temp;
	}

    /// <summary>
    /// Picks 10 distinct location indexes in 0..hiddenStuffLocationsCount-1 by redrawing until an
    /// unused one appears. The draw before the loop is always replaced, and at least 10 locations
    /// are needed for the picks to finish. The whole list is replaced with unfound entries, saved,
    /// then reported.
    /// </summary>
    public void GenerateNewHiddenStuffs() {
        List<int> prevNumbers = new List<int>();
        List<HiddenStuff> hiddenStuffsTemp = new List<HiddenStuff>();
        
        for (int i = 0; i < 10; i++) {
            int rand = UnityEngine.Random.Range(0, GameSettings.hiddenStuffLocationsCount);
            do {
                rand = UnityEngine.Random.Range(0, GameSettings.hiddenStuffLocationsCount);              
            } while (prevNumbers.Contains(rand));

            prevNumbers.Add(rand);
            hiddenStuffsTemp.Add(new HiddenStuff(rand, false));
        }

        activePlayerData.hiddenStuffs = hiddenStuffsTemp;
        SavePlayerData(activePlayerData);

        PlayerActionTracker.Instance.ReportAction(PlayerAction.OnHiddenStuffUpdate);
    }

    /// <summary>
    /// Ids outside the current list count as found, so only the generated locations can read as
    /// unfound.
    /// </summary>
    public bool GetHiddenStuffFoundState(int id) {
        for(int i = 0; i < activePlayerData.hiddenStuffs.Count; i++) {
            if (activePlayerData.hiddenStuffs[i].id == id) {
                return activePlayerData.hiddenStuffs[i].isFound;
            }
        }

        return true; //For common hidden stuffs
    }

    /// <summary>
    /// Replaces each matching entry with a found copy instead of editing it in place; the record is
    /// saved even when no id matches.
    /// </summary>
    public void SaveHiddenStuffFoundStateToTrue(int id) {
        for (int i = 0; i < activePlayerData.hiddenStuffs.Count; i++) {
            if (activePlayerData.hiddenStuffs[i].id == id) {
                activePlayerData.hiddenStuffs[i] = new HiddenStuff(id, true);
            }
        }

        SavePlayerData(activePlayerData);
    }

    /// <summary>
    /// Needs a loaded record, since there is no lazy load, and always saves.
    /// </summary>
    public void SetHiddenStuffHuntBonusClaimedState(bool claim) {
        activePlayerData.hasClaimedHuntBonus = claim;
        SavePlayerData(activePlayerData);
    }

    public bool hasClaimedHiddenStuffHuntBonus {
        get {
            if (activePlayerData == null) LoadPlayerData();

            return activePlayerData.hasClaimedHuntBonus;
        }
    }

    #endregion

    #region Fortune Wheel
    /// <summary>
    /// Keeps the full time given, unlike the daily events that are truncated to the start of the
    /// day.
    /// </summary>
    public void SaveFortuneWheelEvent(DateTime time) {
		if (activePlayerData == null) LoadPlayerData();

		DateTime tempTime = time;

		activePlayerData.lastFortuneWheelEvent = TimeTools.ConvertDateTimeToString(tempTime);

		SavePlayerData(activePlayerData);
		Debug.Log(string.Format("<color=cyan>New Time: {0}</color>", tempTime));
	}

	public DateTime GetLastFortuneWheelEvent() {
		if (activePlayerData == null) LoadPlayerData();

		DateTime temp = new DateTime();
		if (activePlayerData.lastFortuneWheelEvent != string.Empty && activePlayerData.lastFortuneWheelEvent != "" && activePlayerData.lastFortuneWheelEvent != null) {
			temp = TimeTools.ConvertStringToDateTime(activePlayerData.lastFortuneWheelEvent);
		}

		return temp;
	}

    public void SaveFortuneWheelFreeSpinActive(bool state) {
        if (activePlayerData == null) LoadPlayerData();

        activePlayerData.freeSpin = state;
        SavePlayerData(activePlayerData);
    }

    public bool GetFortuneWheelFreeSpinActive() {
        if (activePlayerData == null) LoadPlayerData();

        return activePlayerData.freeSpin;
    }

	#endregion

	#region Free Chests
	/// <summary>
	/// Only rare, epic and legendary chests have timers. Any other rarity returns early without
	/// saving or logging.
	/// </summary>
	public void SaveFreeChestEvent(Rarity rarity, DateTime time) {
		if (activePlayerData == null) LoadPlayerData();

		DateTime tempTime = time;

		switch (rarity) {
			case Rarity.RARE:
				activePlayerData.lastFreeRareChestEvent = TimeTools.ConvertDateTimeToString(tempTime);
				break;
			case Rarity.EPIC:
				activePlayerData.lastFreeEpicChestEvent = TimeTools.ConvertDateTimeToString(tempTime);
				break;
			case Rarity.LEGENDARY:
				activePlayerData.lastFreeLegendaryChestEvent = TimeTools.ConvertDateTimeToString(tempTime);
				break;
			default:
				return;
		}

		SavePlayerData(activePlayerData);
		Debug.Log(string.Format("<color=cyan>New Time: {0}</color>", tempTime));
	}

	/// <summary>
	/// A missing timestamp is filled with the current unbiased time, which is saved and returned,
	/// so the first query starts that chest's timer. Other rarities return the current time without
	/// storing anything.
	/// </summary>
	public DateTime GetLastFreeChestEvent(Rarity rarity) {
		if (activePlayerData == null) LoadPlayerData();

		DateTime tempTime = UnbiasedTime.Instance.Now();
		switch (rarity) {
			case Rarity.RARE:
				if (!string.IsNullOrWhiteSpace(activePlayerData.lastFreeRareChestEvent)) {
					tempTime = TimeTools.ConvertStringToDateTime(activePlayerData.lastFreeRareChestEvent);
				} else {
					SaveFreeChestEvent(rarity, tempTime);
				}
				break;
			case Rarity.EPIC:
				if (!string.IsNullOrWhiteSpace(activePlayerData.lastFreeEpicChestEvent)) {
					tempTime = TimeTools.ConvertStringToDateTime(activePlayerData.lastFreeEpicChestEvent);
				}
                else {
					SaveFreeChestEvent(rarity, tempTime);
				}
				break;
			case Rarity.LEGENDARY:
				if (!string.IsNullOrWhiteSpace(activePlayerData.lastFreeLegendaryChestEvent)) {
					tempTime = TimeTools.ConvertStringToDateTime(activePlayerData.lastFreeLegendaryChestEvent);
				}
                else {
					SaveFreeChestEvent(rarity, tempTime);
				}
				break;
			default:
				return tempTime;
		}
		return tempTime;
	}
	#endregion

	#region Daily Analytics
	/// <summary>
	/// Stores the full timestamp; default(DateTime) comes back from the getter until this has been
	/// called.
	/// </summary>
	public void SaveDailyAnalyticsEvent(DateTime time) {
		if (activePlayerData == null) LoadPlayerData();

		activePlayerData.lastDailyAnalyticsEvent = TimeTools.ConvertDateTimeToString(time);

		SavePlayerData(activePlayerData);
	}

	public DateTime GetLastDailyAnalyticsEvent() {
		if (activePlayerData == null) LoadPlayerData();

		DateTime temp = new DateTime();
		if (activePlayerData.lastDailyAnalyticsEvent != string.Empty && activePlayerData.lastDailyAnalyticsEvent != "" && activePlayerData.lastDailyAnalyticsEvent != null) {
			temp = TimeTools.ConvertStringToDateTime(activePlayerData.lastDailyAnalyticsEvent);
		}

		return temp;
	}
	#endregion

	#region Purchased Chests

	/// <summary>
	/// Adds one per call; there is no way to set or reduce the count here.
	/// </summary>
	public void SaveChestsPurchased() {
		if (activePlayerData == null) LoadPlayerData();

		activePlayerData.chestsPurchased++;

		SavePlayerData(activePlayerData);
	}

	public int GetChestsPurchased() {
		if (activePlayerData == null) LoadPlayerData();

		return activePlayerData.chestsPurchased;
	}

	#endregion

	#region Consent

	/// <summary>
	/// Any answer marks consent as asked, and the preference is stored along with it in one save.
	/// </summary>
	public void UpdateConsent(bool personalizedAds) {
		if (activePlayerData == null) LoadPlayerData();
		activePlayerData.hasAskedForConsent = true;
		activePlayerData.hasPersonalizedAds = personalizedAds;
		SavePlayerData(activePlayerData);
	}

	public bool hasAskedForConsent {
		get {
			if (activePlayerData == null) LoadPlayerData();
			return activePlayerData.hasAskedForConsent;
		}
	}

	public bool hasPersonalizedAds {
		get {
			if (activePlayerData == null) LoadPlayerData();
			return activePlayerData.hasPersonalizedAds;
		}
	}

	#endregion

	#region Level Up

	/// <summary>
	/// Max level means the level is at or past the last curve index. Example: with 10 entries,
	/// level 9 or above is max.
	/// </summary>
	public bool isMaxLevel {
		get {
			bool temp = false;
			if (GetPlayerLevel() < playerLevelUpCurve.expRequired.Count - 1) {
				temp = false;
			} else {
				temp = true;
			}

			return temp;
		}
	}
	/// <summary>
	/// Compares current exp with the requirement for the next level and changes neither value.
	/// Example: level 3, expRequired[4] of 500 and exp 520 give true. At max level it is always
	/// false.
	/// </summary>
	public bool canPlayerLevelUp {
		get {
			bool temp = false;
			if (GetPlayerLevel() < playerLevelUpCurve.expRequired.Count - 1) {
				if (GetPlayerExp() >= playerLevelUpCurve.expRequired[GetPlayerLevel() + 1]) {
					temp = true;
				} else {
					temp = false;
				}
			} else {
				temp = false;
			}

			return temp;
		}
	}

	

	/// <summary>
	/// Indexes the curve directly with no range check, so levels outside the curve are not clamped.
	/// </summary>
	public int GetExpRequired(int level) {
		return playerLevelUpCurve.expRequired[level];
	}

	public Reward GetLevelUpReward(int level) {
		return playerLevelUpCurve.rewards[level];
	}

	#endregion

	#region Main Triggers

	/// <summary>
	/// Grows the trigger list with false entries up to index, then marks that trigger as reached.
	/// </summary>
	public void SaveMainTrigger(int index) {
		if (activePlayerData == null) LoadPlayerData();

		if (activePlayerData.mainTriggers.Count <= index) {
			ResizeList(activePlayerData.mainTriggers, index + 1);
		}

		activePlayerData.mainTriggers[index] = true;

		SavePlayerData(activePlayerData);
	}

	/// <summary>
	/// Needs a loaded record, since there is no lazy load. Out-of-range indexes grow the list in
	/// memory and return false.
	/// </summary>
	public bool GetMainTriggerProgress(int index) {
		if (activePlayerData.mainTriggers.Count <= index) {
			ResizeList(activePlayerData.mainTriggers, index + 1);
		}

		return activePlayerData.mainTriggers[index];
	}

	/// <summary>
	/// Reports the current length, which GetMainTriggerProgress can have grown in memory.
	/// </summary>
	public int GetMainTriggerSize() {
		return activePlayerData.mainTriggers.Count;
	}

    /// <summary>
    /// Clears all triggers and saves, so every GetMainTriggerProgress call afterwards starts from
    /// false.
    /// </summary>
    public void ResetTrigger() {
        if (activePlayerData == null) LoadPlayerData();

        activePlayerData.mainTriggers = new List<bool>();

        SavePlayerData(activePlayerData);
    }

	/// <summary>
	/// Pads the end with default(T) or trims from the end until Count equals size; an equal size
	/// leaves the list unchanged. Example: 5 items with size 3 drop the last two. Every caller here
	/// only grows lists.
	/// </summary>
	private void ResizeList<T>(List<T> list, int size) {
		if (size > list.Count) {
			while ((size - list.Count) > 0) {
				list.Add(default(T));
			}
		} else if (size < list.Count) {
			while ((list.Count - size) > 0) {
				list.RemoveAt(list.Count - 1);
			}
		}
	}

	#endregion
}
