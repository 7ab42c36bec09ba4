using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//Manages the results to missions, and displays them in the game
public class MissionResultsManager : MonoBehaviour
{
    enum RoutineSpeed {
        Normal,
        SpeedUp
    }

    MissionEntry missionEntry;
    MissionData missionData;
    bool isMissionSuccess;
    RoutineSpeed routineSpeed;

    public Text missionTitleLabel;
    public ScrollRect scrollRect;
    public RectTransform contentRect;
    public Transform contentPanel;
    public Transform tempPanel;
    public GameObject eventMissionLogPrefab;
    public GameObject heroMissionLogPrefab;
    public GameObject[] skillsIcon;
    public MissionLogSets positiveLogSets;
    public MissionLogSets negativeLogSets;
    public SuccessRateRenderer successRateRenderer;
    public GameObject missionSuccessPanel;
    public GameObject missionFailedPanel;
    public GameObject endMissionButton;
    public GameObject skipButton;

    //Logs to be displayed on the menu
    List<MissionLogRenderer> logQueue = new List<MissionLogRenderer>();

    //Data retrieved regarding the active heroes on the mission
    List<Character> characterDatas;
    List<string> heroDisplayNames;
    List<Sprite> heroIcons;
    List<Google2u.MissionLogDB.rowIds> heroLogs;
    List<float> heroLogChances;
    List<float> heroLogValue;

    //The loot to be granted at the end of the mission
    Loot missionLoot;
    int finalLootRewardQuantity;
    int finalGoldRewardQuantity;
    int finalExpRewardQuantity;

    //Singleton collection
    static MissionResultsManager _instance;
    public static MissionResultsManager Instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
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

    //Show the results of the mission results
    public void ShowResults(MissionEntry _missionEntry, MissionData _missionData)
    {
        PlayerActionTracker.Instance.ReportAction(PlayerAction.OnViewMissionResultsMenu);

        //Hook up the respective information from the mission
        missionEntry = _missionEntry;
        missionData = _missionData;
        missionTitleLabel.text = missionEntry.nameLabel.text;

        for (var i = 0; i < skillsIcon.Length; i++)
        {
            if (missionData.lowestSkillIndex == i)
            {
                skillsIcon[i].SetActive(true);
            }
            else
            {
                skillsIcon[i].SetActive(false);
            }
        }

        successRateRenderer.gameObject.SetActive(true);
        missionSuccessPanel.SetActive(false);
        missionFailedPanel.SetActive(false);
        endMissionButton.SetActive(false);
        skipButton.SetActive(true);

        successRateRenderer.InitializeSuccessRate(missionEntry.missionSuccessRate);

        //Cache hero information before the parties retreat from the mission
        GetHeroInformation();

        GenerateMissionLogs();

        UpdatePartyData();

        UpdateLootData();

        StartCoroutine("ShowResultsRoutine");
    }

    IEnumerator ShowResultsRoutine()
    {
        AudioManager.Instance.PlayBGM("event:/BGM/MarchLoop");

        //Start the routine at normal speed
        routineSpeed = RoutineSpeed.Normal;

        if (routineSpeed == RoutineSpeed.Normal)
        {
            yield return new WaitForSeconds(0.1f);
        }

        else if (routineSpeed == RoutineSpeed.SpeedUp)
        {
            yield return new WaitForSeconds(0.1f);
        }

        //Process the logs in the queue
        for (int i=0; i<logQueue.Count; i++)
        {
            logQueue[i].RenderLog();
            successRateRenderer.UpdateSuccessRate(logQueue[i].logValue, logQueue[i].logState);

            //Control the scroll rect
            StartCoroutine("ControlScrollRectRoutine");

            if (routineSpeed == RoutineSpeed.Normal)
            {
                yield return new WaitForSeconds(0.8f);
            }

            else if (routineSpeed == RoutineSpeed.SpeedUp)
            {
                yield return new WaitForSeconds(0.1f);
            }
        }

        skipButton.SetActive(false);

        if (routineSpeed == RoutineSpeed.Normal)
        {
            yield return new WaitForSeconds(1f);
        }

        else if (routineSpeed == RoutineSpeed.SpeedUp)
        {
            yield return new WaitForSeconds(0.1f);
        }

        successRateRenderer.gameObject.SetActive(false);

        missionSuccessPanel.SetActive(isMissionSuccess);
        missionFailedPanel.SetActive(!isMissionSuccess);

        AudioManager.Instance.Play("event:/Stingers/MissionResults", 2f);
        AudioManager.Instance.PlayBGM("event:/BGM/ThemeBGM");

        if (routineSpeed == RoutineSpeed.Normal)
        {
            yield return new WaitForSeconds(0.5f);
        }

        else if (routineSpeed == RoutineSpeed.SpeedUp)
        {
            yield return new WaitForSeconds(0.1f);
        }

        skipButton.SetActive(false);
        endMissionButton.SetActive(true);

        scrollRect.enabled = true;

        PlayerActionTracker.Instance.ReportAction(PlayerAction.OnViewMissionResults);

        StopAllCoroutines();
    }

    //We will need to control the scroll rect every 0.8 seconds to make sure it moves down only when the contents are > window height
    IEnumerator ControlScrollRectRoutine()
    {
        yield return null;

        scrollRect.enabled = false;

        var delta = Vector2.zero;
        delta.y = Mathf.Clamp(contentRect.rect.height - 734, 0, 10000);

        var time = 0f;

        while (true)
        {
            yield return null;
            contentRect.anchoredPosition = Vector2.Lerp(contentRect.anchoredPosition, delta, time);

            //If time passed is >= 1, stop the coroutine
            if (time >= 1f)
            {
                StopCoroutine("ControlScrollRectRoutine");
            }

            else
            {
                time += Time.deltaTime * 20f;
            }
        }
    }

    //Generate mission logs relatively randomly from all the data we gathered
    void GenerateMissionLogs()
    {
        ClearMissionLogs();

        //Create random encounter logs - 10 random logs
        for (int i=0; i<10; i++)
        {
            //Hero name data
            var heroNameIndex = UnityEngine.Random.Range(0, heroDisplayNames.Count);
            var targetHeroNameIndex = (heroNameIndex + UnityEngine.Random.Range(1, 3))%3;

            //Positive or negative
            MissionLogSets selectedSets;
            MissionLogState logState;

            if (UnityEngine.Random.value >= 0.5f)
            {
                selectedSets = positiveLogSets;
                logState = MissionLogState.POSITIVE;
            }

            else
            {
                selectedSets = negativeLogSets;
                logState = MissionLogState.NEGATIVE;
            }

            var logIndex = UnityEngine.Random.Range(0, selectedSets.logs.Count);
            var missionLogId = selectedSets.logs[logIndex];

            logQueue.Add(CreateLog(heroMissionLogPrefab, logState, heroIcons[heroNameIndex], Google2u.MissionLogDB.Instance.GetRow(missionLogId).GetStringDataByIndex(GameManager.language), heroDisplayNames[heroNameIndex], heroDisplayNames[targetHeroNameIndex], selectedSets.logValues[logIndex]));
        }

        //Create HERO logs
        for (int i=0; i<3; i++)
        {
            if (UnityEngine.Random.Range(0f, 100f) <= heroLogChances[i])
            {
                logQueue.Add(CreateLog(heroMissionLogPrefab, MissionLogState.SPECIAL, heroIcons[i], Google2u.MissionLogDB.Instance.GetRow(heroLogs[i]).GetStringDataByIndex(GameManager.language), heroDisplayNames[i], heroDisplayNames[(i+UnityEngine.Random.Range(1,3))%3], heroLogValue[i]));
            }
        }

        //Permutate logs
        for (int i=0; i<logQueue.Count; i++)
        {
            var temp = logQueue[i];
            int randomIndex = UnityEngine.Random.Range(i, logQueue.Count);
            logQueue[i] = logQueue[randomIndex];
            logQueue[randomIndex] = temp;
        }

        //Reorder the logs on the panel to match the queue
        for (int i=0; i<logQueue.Count; i++)
        {
            logQueue[i].transform.SetParent(tempPanel);
            logQueue[i].transform.SetParent(contentPanel);
        }

        //Then add "Encounter starts at this point"
        var startEncounterLog = CreateLog(eventMissionLogPrefab, MissionLogState.NULL, null, Google2u.MissionLogDB.Instance.GetRow(Google2u.MissionLogDB.rowIds.StartEncounter).GetStringDataByIndex(GameManager.language), string.Empty, string.Empty, 0);
        startEncounterLog.transform.SetAsFirstSibling();
        logQueue.Insert(0, startEncounterLog);
    }

    //Clear out logs currently present on mission logs
    void ClearMissionLogs()
    {
        for(int i=0; i<logQueue.Count; i++)
        {
            Destroy(logQueue[i].gameObject);
        }

        logQueue = new List<MissionLogRenderer>();
    }

    //Get information about the heroes and their icons, name, and mission responses
    void GetHeroInformation()
    {
        characterDatas = new List<Character>();
        heroDisplayNames = new List<string>();
        heroIcons = new List<Sprite>();
        heroLogs = new List<Google2u.MissionLogDB.rowIds>();
        heroLogChances = new List<float>();
        heroLogValue = new List<float>();

        for (int i=0; i<3; i++)
        {
            characterDatas.Add(CharacterDataManager.Instance.GetCharacterData(missionEntry.heroEntityNames[i], 0));
            heroDisplayNames.Add(characterDatas[i].GetEntityDisplayName(EntityType.PUFF));
            heroIcons.Add(characterDatas[i].GetCard());
            heroLogs.Add(characterDatas[i].missionLog);
            heroLogChances.Add(GetHeroLogChances(characterDatas[i].level));
            heroLogValue.Add(characterDatas[i].missionLogValue);
        }
    }

    //Get hero log chance
    float GetHeroLogChances(int level)
    {
        return 20 + level;
    }

    //Create the mission log on the menu
    MissionLogRenderer CreateLog(GameObject prefab, MissionLogState state, Sprite icon, string logText, string logParam0, string logParam1, float logValue)
    {
        var instance = Instantiate(prefab, contentPanel);

        //If contains {0}, insert the data values into the string
        if (logText.Contains("{0}") && logText.Contains("{1}"))
        {
            logText = string.Format(logText, logParam0, logParam1);
        }

        else if (logText.Contains("{0}"))
        {
            logText = string.Format(logText, logParam0);
        }

        var instanceRenderer = instance.GetComponent<MissionLogRenderer>();
        instanceRenderer.Initialize(state, icon, logText, logValue);

        return instanceRenderer;
    }

    void UpdatePartyData()
    {
        PartyData party = PartyDataManager.Instance.GetActivePartyData();

        //Check if this mission is this oen from this party
        for (int i = 0; i < party.activeMissionsList.Count; i++)
        {
            if (party.activeMissionsList[i].id == missionData.id)
            {
                party.activeMissionsList.RemoveAt(i);
            }
        }

        //Check if the heroes in this party that is currently on a mission is this one or not
        for (int i = party.heroesInMissionsList.Count - 1; i >= 0; i--)
        {
            if (party.heroesInMissionsList[i].id == missionData.id)
            {
                party.heroesInMissionsList.RemoveAt(i);
            }
        }

        PartyDataManager.Instance.SaveNewParty(party);
        HeroPanelManager.Instance.RefreshCollection(RefreshMode.ALL);

        MissionListManager.Instance.RefreshEntryInList(missionEntry);
    }

    //Find the loot reward we granted
    void UpdateLootData()
    {
        missionLoot = missionData.lootReward.lootType;

        //Calculate success rate and failure
        var finalSuccessRate = missionEntry.missionSuccessRate;

        for (int i=0; i<logQueue.Count; i++)
        {
            finalSuccessRate += logQueue[i].logValue;
        }

        //Roll for mission success against the final success rate
        if (UnityEngine.Random.Range(0, 100f) <= finalSuccessRate)
        {
            isMissionSuccess = true;
        }

        else
        {
            isMissionSuccess = false;
        }

        finalLootRewardQuantity = missionData.scaledLootQuantity;
        finalGoldRewardQuantity = missionData.scaledGoldQuantity;
        finalExpRewardQuantity = missionData.expReward;

        //Reduce the amount of reward
        if (!isMissionSuccess)
        {
            finalLootRewardQuantity = Mathf.CeilToInt(finalLootRewardQuantity/2f);
            finalGoldRewardQuantity = Mathf.CeilToInt(finalGoldRewardQuantity/2f);
            finalExpRewardQuantity = Mathf.CeilToInt(finalExpRewardQuantity/2f);
        }

        //Prepare rewards
        List<Reward> rewards = new List<Reward>();

        if (missionLoot != Loot.None)
        {
            rewards.Add(new Reward(missionLoot, finalLootRewardQuantity, !LootDataManager.Instance.HasLoot(missionLoot)));
        }

        rewards.Add(new Reward(RewardType.COIN, finalGoldRewardQuantity));
        rewards.Add(new Reward(RewardType.EXP, finalExpRewardQuantity));

        //Save rewards
        RewardManager.Instance.InitializeAndSaveRewards(rewards, Rarity.COMMON, false);
    }

    public void SkipMission()
    {
        routineSpeed = RoutineSpeed.SpeedUp;
    }

    //End mission and go to reward menu, or go back
    public void EndMission()
    {
        Debug.Log("Call Rewards Page");

        //Call reward menu without showing decks
        RewardManager.Instance.ShowRewardMenu(true, false, true);
    }
}
