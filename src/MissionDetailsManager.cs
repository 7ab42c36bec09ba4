using UnityEngine.UI;
using UnityEngine;
using System.Collections.Generic;
using Google2u;
using System;

/// <summary>
/// Manages the mission details menu.
/// </summary>
public class MissionDetailsManager : MonoBehaviour
{
    #region Members

    // Private
    private MissionData missionData;
    private MissionEntry missionEntry;

    // Public
    [HideInInspector] public List<HeroCard> selectedHeroes = new List<HeroCard>();
    #endregion
    #region Accessors

    // Exposed
    public MissionData activeMissionData
    {
        get { return missionData; }
    }
    #endregion
    #region Components

    [Header("Display References")]
    /// <summary>
    /// Label to display the name of the mission.
    /// </summary>
    public Text missionTitleLabel;
    /// <summary>
    /// Label to display the expected success rate of the mission.
    /// </summary>
    public Text successRateLabel;
    /// <summary>
    /// Icon/GameObject that shows the skill requirement of the mission.
    /// </summary>
    public GameObject[] skillIcons;
    /// <summary>
    /// Label to display the skill requirements.
    /// </summary>
    public Text[] skillLabels;
    /// <summary>
    /// Component that reparents the hero collection to fit this menu.
    /// </summary>
    public Transform heroRoot;
    /// <summary>
    /// Deploys the selected team on the mission.
    /// </summary>
    public Button deployButton;
    #endregion
    #region Values

    // Private
    private float successRate;
    private int combatSkillTotal;
    private int intelSkillTotal;
    private int supportSkillTotal;
    private int medicSkillTotal;
    #endregion
    #region Instance

    // Private
    private static MissionDetailsManager _instance;

    // Exposed
    public static MissionDetailsManager Instance
    {
        get { return _instance; }
    }
    #endregion
    #region Methods

    // Unity
    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        else if (_instance != this)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Displays the details of the currently selected mission.
    /// </summary>
    /// <param name="data">The base mission to perform.</param>
    public void RenderMissionDetails(MissionEntry entry, MissionData data, string _missionTitle)
    {
        PlayerActionTracker.Instance.ReportAction(PlayerAction.OnViewMissionDetailsMenu);

        missionData = data;
        missionEntry = entry;
        missionTitleLabel.text = string.Format("{0} LV{1}", _missionTitle, Mathf.RoundToInt(data.GetDifficultyScalingMultiplier(1f)));

        int skillIndex = data.lowestSkillIndex;
        for (int i = 0; i < skillIcons.Length; i++)
        {
            if (i == skillIndex)
            {
                skillIcons[i].SetActive(true);
            }
            else
            {
                skillIcons[i].SetActive(false);
            }
        }

        RefreshMissionSkills();
        RefreshSuccessRate();

        SortMode sortMode = SortMode.COMBAT;
        switch (skillIndex)
        {
            case 0:
                sortMode = SortMode.COMBAT;
                break;
            case 1:
                sortMode = SortMode.INTEL;
                break;
            case 2:
                sortMode = SortMode.SUPPORT;
                break;
            case 3:
                sortMode = SortMode.MEDIC;
                break;
            default:
                sortMode = SortMode.COMBAT;
                break;
        }

        print(string.Format("Sorting by {0}", sortMode));
        // Due to dependency on button interactable, need to wait a frame for this to render
        StartCoroutine(HeroPanelManager.Instance.ReparentMenuRoutine(heroRoot, sortMode, InteractMode.ASSIGN_MISSION, false, true, true, false, HeroPanelMode.NORMAL));

        deployButton.interactable = false;
    }

    private void RefreshMissionSkills()
    {
        // Sum total of all skill categories
        combatSkillTotal = 0;
        intelSkillTotal = 0;
        supportSkillTotal = 0;
        medicSkillTotal = 0;

        for (int i = 0; i < selectedHeroes.Count; i++)
        {
            combatSkillTotal += selectedHeroes[i].characterData.combat;
            intelSkillTotal += selectedHeroes[i].characterData.intel;
            supportSkillTotal += selectedHeroes[i].characterData.support;
            medicSkillTotal += selectedHeroes[i].characterData.medic;
        }

        skillLabels[0].text = CharacterDataUtility.Instance.GetRatingOfSkillLevel(combatSkillTotal);
        skillLabels[1].text = CharacterDataUtility.Instance.GetRatingOfSkillLevel(intelSkillTotal);
        skillLabels[2].text = CharacterDataUtility.Instance.GetRatingOfSkillLevel(supportSkillTotal);
        skillLabels[3].text = CharacterDataUtility.Instance.GetRatingOfSkillLevel(medicSkillTotal);
    }

    private void RefreshSuccessRate()
    {
        successRate = missionData.baseSuccessRate;
        successRate += ((float)combatSkillTotal) / missionData.scaledCombatLevel;
        successRate += ((float)intelSkillTotal) / missionData.scaledIntelLevel;
        successRate += ((float)supportSkillTotal) / missionData.scaledSupportLevel;
        successRate += ((float)medicSkillTotal) / missionData.scaledMedicLevel;
        successRate = Mathf.Clamp(successRate, 0f, 99f);

        successRateLabel.text = string.Format("{0:00}", successRate);
    }

    /// <summary>
    /// Reset selection and hero collection display.
    /// </summary>
    public void ResetHeroMenu()
    {
        ResetSelectedHeroes();
        HeroPanelManager.Instance.ResetParent();
    }

    /// <summary>
    /// Reset selection of the hero cards.
    /// </summary>
    private void ResetSelectedHeroes()
    {
        for (int i = 0; i < selectedHeroes.Count; i++)
        {
            selectedHeroes[i].selectedIcon.SetActive(false);
        }
        selectedHeroes = new List<HeroCard>();
    }

    /// <summary>
    /// Adds/Removes selection of the hero
    /// </summary>
    public void AssignHero(HeroCard _heroCard)
    {
        if (_heroCard.heroStatus == HeroStatus.FREE && CharacterDataManager.Instance.IsUnlocked(_heroCard.characterData.name))
        {
            if (_heroCard.selectedIcon.activeSelf)
            {
                if (selectedHeroes.Contains(_heroCard))
                {
                    _heroCard.selectedIcon.SetActive(false);
                    selectedHeroes.Remove(_heroCard);
                    RefreshMissionSkills();
                    RefreshSuccessRate();

                    AudioManager.Instance.Play("event:/UI/Back");
                }
            }
            else
            {
                if (selectedHeroes.Count < 3)
                {
                    _heroCard.selectedIcon.SetActive(true);
                    selectedHeroes.Add(_heroCard);
                    RefreshMissionSkills();
                    RefreshSuccessRate();

                    AudioManager.Instance.Play("event:/UI/AssignCard");
                }
            }
        }
        else
        {
            Debug.Log("Not Selectable. Play boop Sound");
        }
        CheckDeployable();
    }

    /// <summary>
    /// Checks if a sufficient amount of heroes are selected. If proper quantity is selected, allow use to click deploy.
    /// </summary>
    private void CheckDeployable()
    {
        if (selectedHeroes.Count == 3)
        {
            deployButton.interactable = true;
            PlayerActionTracker.Instance.ReportAction(PlayerAction.OnFullMissionTeamSelect);
        }
        else
        {
            deployButton.interactable = false;
        }
    }
    
    /// <summary>
    /// Save and deploy a party on the mission.
    /// </summary>
    public void Deploy()
    {
        PartyData activeParty = PartyDataManager.Instance.GetActivePartyData();

        // Add Character to Missions
        for (int i = 0; i < selectedHeroes.Count; i++)
        {
            activeParty.heroesInMissionsList.Add(new ActiveMissionHeroData(selectedHeroes[i].characterData.name, missionData.id));
        }

        // Set Mission as Active
        activeParty.activeMissionsList.Add(new ActiveMissionData(TimeTools.ConvertDateTimeToString(UnbiasedTime.Instance.Now()), missionData.id, successRate));

        // Save to PlayerPrefs
        PartyDataManager.Instance.SaveNewParty(activeParty);

        // Show message
        string messageText = string.Format(
            PromptsDB.Instance.GetRow(PromptsDB.rowIds.DeployedMission).GetStringDataByIndex(GameManager.language),
            selectedHeroes[0].characterData.displayName,
            selectedHeroes[1].characterData.displayName,
            selectedHeroes[2].characterData.displayName
            );

        PlayerActionTracker.Instance.ReportAction(PlayerAction.OnDeployForMission, selectedHeroes[0].characterData.name, selectedHeroes[1].characterData.name, selectedHeroes[2].characterData.name);
        GenericPromptManager.Instance.ShowGenericPromptMenu(new GenericPromptData(UIDB.Instance.GetRow(UIDB.rowIds.MissionControl).GetStringDataByIndex(GameManager.language), messageText, null, null, PopUpColor.TEAL, ButtonOption.SINGLE));

        // Reset this panel and return to previous menu
        ResetSelectedHeroes();
        HeroPanelManager.Instance.RefreshCollection(RefreshMode.ALL);
        MissionListManager.Instance.RefreshEntryInList(missionEntry);
        AudioManager.Instance.Play("event:/Stingers/MissionDeployed", 2f);

        Debug.Log("Deploy Mission");
    }
    #endregion
}
