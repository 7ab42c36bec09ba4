using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Google2u;

[RequireComponent(typeof(MenuButton))]
/// <summary>
/// Handles the rendering of a mission entry and maintaining the state of the entry in the mission select list.
/// </summary>
public class MissionEntry : MonoBehaviour, IComparable<MissionEntry>
{
    #region Members

    // Private
    private MissionState missionState;
    // Reference of the data
    private MissionData data;
    // Player's party data
    private PartyData partyData;

    // Exposed
    /// <summary>
    /// List of character entity IDs deployed for this mission entry
    /// </summary>
    [HideInInspector] public List<string> heroEntityNames;
    /// <summary>
    /// Success Rate of the deployed mission
    /// </summary>
    [HideInInspector] public float missionSuccessRate;

    [Header("Display References")]
    public Text nameLabel;
    public Text descriptionLabel;

    // Mission Rewards
    private LootData reward;
    public Image rewardIcon;
    public Text rewardQuantityLabel;

    // Mission Requirements
    public GameObject[] skillIcons;

    // Hero Deployed

    public Image[] heroIcons;
    public GameObject heroGroup;

    // If Player's Level is not enough
    public GameObject levelRequirementNotice;
    public Text levelRequirementLabel;

    // Time Remaining
    public Text durationLabel;

    // Active IF Any hero is deployed:
    public GameObject shine;

    public Image[] panels;
    public Material grayscaleMat;


    [Header("Buttons")]
    //if Not Currently deployed
    public GameObject setupButton;

    /// <summary>
    /// button to spend crystals to speed up the mission countdown.
    /// </summary>
    public GameObject speedUpButton;

    /// <summary>
    /// Cancel Mission and send the heroes back.
    /// </summary>
    public GameObject abortButton;

    /// <summary>
    /// Interactable button to view outcome and claim mission rewards.
    /// </summary>
    public GameObject resultButton;

    /// <summary>
    /// The menu button component that opens the MissionDetailsMenu
    /// </summary>
    public MenuButton menuButton;

    /// <summary>
    /// The cost to speed up the amount of time remaining of the active mission
    /// </summary>
    private int speedUpCost;
    #endregion

    #region Values
    // Private
    private WaitForSeconds delay = new WaitForSeconds(1);
    private double timeRemaining = 100;

    #endregion

    #region Methods
    private void OnDisable()
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// Refresh display values.
    /// </summary>
    public void RenderEntry(MissionData _data)
    {
        StopAllCoroutines();

        gameObject.SetActive(true);

        data = _data;
        partyData = PartyDataManager.Instance.GetActivePartyData();

        nameLabel.text = MissionDB.Instance.GetRow(data.missionName).GetStringDataByIndex(PlayerPrefs.GetInt("Language"));
        descriptionLabel.text = MissionDescriptionDB.Instance.GetRow(data.missionDescription).GetStringDataByIndex(PlayerPrefs.GetInt("Language"));
        // Replace new lines
        descriptionLabel.text = descriptionLabel.text.Replace("\\n", Environment.NewLine);


        int primarySkillIndex = data.lowestSkillIndex;
        for (int i = 0; i < skillIcons.Length; i++)
        {
            if (i == primarySkillIndex)
            {
                skillIcons[i].SetActive(true);
            }
            else
            {
                skillIcons[i].SetActive(false);
            }
        }

        reward = data.lootReward;
        if (reward.lootType != Loot.None)
        {
            rewardIcon.sprite = LootDataUtility.Instance.GetIcon(reward.lootType);
            rewardQuantityLabel.text = string.Format("X{0}", data.scaledLootQuantity);
        }
        else
        {
            rewardIcon.sprite = LootDataUtility.Instance.GetCoinIcon();
            rewardQuantityLabel.text = string.Format("X{0}", data.scaledGoldQuantity);
        }

        // Determine if it is currently in progress, or it is inactive
        missionState = MissionState.INACTIVE;
        for (int i = 0; i < partyData.activeMissionsList.Count; i++)
        {
            if (partyData.activeMissionsList[i].id == data.id)
            {
                missionState = MissionState.ACTIVE;
                missionSuccessRate = partyData.activeMissionsList[i].successRate;
            }
        }

        // If active, then search for the heroes deployed on this mission
        if (missionState == MissionState.ACTIVE)
        {
            int iterator = 0;
            heroEntityNames = new List<string>();
            for (int i = 0; i < partyData.heroesInMissionsList.Count; i++)
            {
                if (iterator < 3 && partyData.heroesInMissionsList[i].id == data.id)
                {
                    heroEntityNames.Add(partyData.heroesInMissionsList[i].name);
                    heroIcons[iterator].sprite = CharacterDataUtility.Instance.GetCard(partyData.heroesInMissionsList[i].name);
                    iterator++;
                }
            }
        }

        SetActionButtons();

        // If Mission is Inactive or Locked, display the duration of the mission as is
        if (missionState == MissionState.INACTIVE || missionState == MissionState.LOCKED)
        {
            durationLabel.text = TimeTools.ConvertSecondsToStringFormat(data.time, "{0}:{1}:{2}", "00");

            return;
        }

        StartCoroutine("CountdownMissionRoutine");
    }

    /// <summary>
    /// Refresh reference 
    /// </summary>
    public void RefreshEntry()
    {
        RenderEntry(data);
    }

    /// <summary>
    /// Set the state of the actions buttons depending on the mission state.
    /// </summary>
    private void SetActionButtons()
    {
        setupButton.SetActive(false);
        speedUpButton.SetActive(false);
        abortButton.SetActive(false);
        resultButton.SetActive(false);

        heroGroup.SetActive(false);
        levelRequirementNotice.SetActive(false);

        // Check if level requirement is met
        if (PlayerDataManager.Instance.GetPlayerLevel() >= data.levelRequired)
        {
            SetPanelColor(true);
            switch (missionState)
            {
                case MissionState.INACTIVE:
                    setupButton.SetActive(true);
                    break;
                case MissionState.ACTIVE:
                    speedUpButton.SetActive(true);
                    abortButton.SetActive(true);
                    heroGroup.SetActive(true);
                    break;
                case MissionState.COMPLETE:
                    resultButton.SetActive(true);
                    heroGroup.SetActive(true);
                    break;
                case MissionState.LOCKED:
                    setupButton.SetActive(false);
                    break;
                default:
                    setupButton.SetActive(true);
                    break;
            }
        }
        else
        {
            SetPanelColor(false);
            missionState = MissionState.LOCKED;
            levelRequirementNotice.SetActive(true);
            levelRequirementLabel.text = string.Format(UIDB.Instance.GetRow(UIDB.rowIds.LevelRequired).GetStringDataByIndex(GameManager.language), data.levelRequired);
        }
    }

    /// <summary>
    /// Countdown to mission completion
    /// Only available for missionState == MissionState.ACTIVE
    /// </summary>
    private IEnumerator CountdownMissionRoutine()
    {
        DateTime missionStartTime = TimeTools.ConvertStringToDateTime(partyData.GetMissionStartTime(data.id));
        timeRemaining = 100;

        while (true)
        {
            timeRemaining = TimeTools.GetTimeRemaining(data.time, missionStartTime, UnbiasedTime.Instance.Now());

            if (timeRemaining > 0)
            {
                durationLabel.text = TimeTools.ConvertSecondsToStringFormat(timeRemaining, "{0}:{1}:{2}", "00");
            }
            else
            {
                durationLabel.text = UIDB.Instance.GetRow(UIDB.rowIds.Completed).GetStringDataByIndex(GameManager.language);
                missionState = MissionState.COMPLETE;
                SetActionButtons();
                StopAllCoroutines();
            }

            yield return delay;
        }
    }

    /// <summary>
    /// Show details of a mission.
    /// </summary>
    public void ShowMissionDetails()
    {
        Debug.Log("ShowMissionDetails()");
        MissionDetailsManager.Instance.RenderMissionDetails(this, data, nameLabel.text);
        menuButton.ShowMenu("MissionDetailsMenu");
    }

    /// <summary>
    /// Cancel mission and return all assigned heroes from the mission.
    /// </summary>
    public void AbortMission()
    {
        Debug.Log("AbortMission()");

        GenericPromptManager.Instance.ShowGenericPromptMenu(new GenericPromptData(
            UIDB.Instance.GetRow(UIDB.rowIds.Mission).GetStringDataByIndex(GameManager.language).ToUpper(),
            PromptsDB.Instance.GetRow(PromptsDB.rowIds.AbortConfirm).GetStringDataByIndex(GameManager.language),
            null,
            PopUpColor.RED,
            null,
            ButtonOption.DOUBLE,
            AbortCallback));
    }

    /// <summary>
    /// Abort and return party from the mission.
    /// </summary>
    /// <param name="result">Whether to abort or not.</param>
    private void AbortCallback(bool result)
    {
        if (result == true)
        {
            AudioManager.Instance.Play("event:/Dialog/Notice");
            ReclaimAbortedParty();
            GenericPromptManager.Instance.ShowGenericPromptMenu(new GenericPromptData(
                PromptsDB.Instance.GetRow(PromptsDB.rowIds.MissionAborted).GetStringDataByIndex(GameManager.language).ToUpper(),
                PromptsDB.Instance.GetRow(PromptsDB.rowIds.AbortDone).GetStringDataByIndex(GameManager.language),
                "",
                PopUpColor.BLUE,
                null,
                ButtonOption.SINGLE
                ));
        }
        else
        {
            Debug.Log("Cancelled");
        }
    }

    /// <summary>
    /// Reclaim the heroes involved in the missions, returning them to the availability pool.
    /// </summary>
    private void ReclaimAbortedParty()
    {
        PartyData activeParty = PartyDataManager.Instance.GetActivePartyData();

        for (int i = 0; i < activeParty.activeMissionsList.Count; i++)
        {
            if (activeParty.activeMissionsList[i].id == data.id)
            {
                activeParty.activeMissionsList.RemoveAt(i);
            }
        }

        for (int i = activeParty.heroesInMissionsList.Count - 1; i >= 0; i--)
        {
            if (activeParty.heroesInMissionsList[i].id == data.id)
            {
                activeParty.heroesInMissionsList.RemoveAt(i);
            }
        }

        PartyDataManager.Instance.SaveNewParty(activeParty);
        HeroPanelManager.Instance.RefreshCollection(RefreshMode.ALL);
        MissionListManager.Instance.RefreshEntryInList(this);
    }

    /// <summary>
    /// Spend 1 crystal to reduce amount of 5 mins left. (Crystal cost is determined by amount left)
    /// </summary>
    public void SpeedUpMission()
    {
        speedUpCost = (Mathf.CeilToInt((float)timeRemaining / 300f) * GameSettings.missionFiveMinuteSpeedUpCost);

        Debug.Log("SpeedUpMission()");
        Debug.Log("Call generic prompt");

        GenericPromptManager.Instance.ShowGenericPromptMenu(new GenericPromptData(
            UIDB.Instance.GetRow(UIDB.rowIds.Mission).GetStringDataByIndex(GameManager.language),
            PromptsDB.Instance.GetRow(PromptsDB.rowIds.SpeedUpMissionDescription).GetStringDataByIndex(GameManager.language),
            speedUpCost.ToString(),
            "HexCrystal",
            PopUpColor.PURPLE,
            ButtonOption.DOUBLE,
            SpeedUpCallback));
    }

    /// <summary>
    /// Speed up incurs crystal cost.
    /// </summary>
    /// <param name="result">Whether to reduce time left or not.</param>
    private void SpeedUpCallback(bool result)
    {
        if (result == true)
        {
            if (PlayerDataManager.Instance.GetPlayerCrystal() >= speedUpCost)
            {
                PlayerDataManager.Instance.SavePlayerCrystal(-speedUpCost);
                GetMissionResults();
            }
            else
            {
                GenericPromptManager.Instance.ShowGenericPromptMenu(new GenericPromptData(
                    PromptsDB.Instance.GetRow(PromptsDB.rowIds.UhOh).GetStringDataByIndex(GameManager.language),
                    PromptsDB.Instance.GetRow(PromptsDB.rowIds.InsufficientCrystalDescription).GetStringDataByIndex(GameManager.language),
                    string.Empty,
                    string.Empty,
                    PopUpColor.RED,
                    ButtonOption.SINGLE));
            }
        }
        else
        {
            Debug.Log("Cancelled");
        }
    }

    /// <summary>
    /// Gets the rewards of a completed mission.
    /// </summary>
    public void GetMissionResults()
    {
        Debug.Log("GetMissionResults()");
        menuButton.ShowMenu("MissionResultsMenu");
        MissionResultsManager.Instance.ShowResults(this, data);
    }

    /// <summary>
    /// Set the colors of the panels. Black When Locked/Grayscale.
    /// </summary>
    private void SetPanelColor(bool colored)
    {
        if (colored)
        {
            for (int i = 0; i < panels.Length; i++)
            {
                panels[i].material = null;
            }
        }
        else
        {
            for (int i = 0; i < panels.Length; i++)
            {
                panels[i].material = grayscaleMat;
            }
        }
    }

    /// <summary>
    /// Compares the state and/or mission ID of the instance
    /// </summary>
    public int CompareTo(MissionEntry other)
    {
        if (other == null)
        {
            return -1;
        }

        switch (missionState)
        {
            case MissionState.LOCKED:
                if (other.missionState != MissionState.LOCKED)
                {
                    return 1;
                }
                else
                {
                    if (other.data.levelRequired > this.data.levelRequired)
                    {
                        return -1;
                    }
                    else if (other.data.levelRequired < this.data.levelRequired)
                    {
                        return 1;
                    }
                    else
                    {
                        return 0;
                    }
                }
            case MissionState.INACTIVE:
                if (other.missionState == MissionState.LOCKED)
                {
                    return -1;
                }
                else if (other.missionState == MissionState.INACTIVE)
                {
                    if (other.data.id > this.data.id)
                    {
                        return -1;
                    }
                    else if (other.data.id < this.data.id)
                    {
                        return 1;
                    }
                    else
                    {
                        return 0;
                    }
                }
                else
                {
                    return 1;
                }
            case MissionState.ACTIVE:
                if (other.missionState == MissionState.COMPLETE)
                {
                    return 1;
                }
                else if (other.missionState == MissionState.ACTIVE)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            case MissionState.COMPLETE:
                if (other.missionState == MissionState.COMPLETE)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
        }

        return 0;
    }
    #endregion
}
