/*
 * Runs a daily hidden-object hunt during a seasonal event in hidden-stuff mode. When the event is
 * enabled, it takes the event's loot for the icon and generates a new set of hidden items if more
 * than 24 hours have passed since the last hunt. Half a second later it broadcasts a hidden-stuff
 * update, which the scene nodes and this manager's label both listen to. The label counts found
 * items against the total, and once all are found the button grants a bonus that can be claimed
 * once per hunt.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pairs one hidden item's id with whether it has been found.
/// </summary>
[Serializable]
public struct HiddenStuff {
    public int id;
    public bool isFound;

    public HiddenStuff(int _id, bool _isFound) {
        id = _id;
        isFound = _isFound;
    }

}

public class HiddenStuffManager : MonoBehaviour
{
    private static HiddenStuffManager _instance;
    public static HiddenStuffManager Instance { get { return _instance; } }

    public Text quantityLabel;
    public Image lootImage;
    public GameObject root;
    private int hiddenStuffFound;

    /// <summary>
    /// Static, so the nodes can read the current event's loot without an instance reference.
    /// </summary>
    public static Loot loot { get; private set; }
    /// <summary>
    /// Keeps the first instance; any later one destroys its game object.
    /// </summary>
    private void Awake() {
        if (_instance == null) {
            _instance = this;
        }

        if (_instance != this) {
            Destroy(gameObject);
        }
    }

    private void OnEnable()
    {
        root.SetActive(false);
        PlayerActionTracker.OnPlayerAction += HandlePlayerAction;

        if (SeasonalEventManager.Instance)
            SeasonalEventManager.OnEnableEvent += InitializeHiddenStuffs;

        if (SeasonalEventManager.Instance)
            SeasonalEventManager.OnDisableEvent += DisableHiddenStuffs;

        CheckEvent();
    }
    
   
    
    private void OnDisable() {
        PlayerActionTracker.OnPlayerAction -= HandlePlayerAction;

        if (SeasonalEventManager.Instance)
            SeasonalEventManager.OnEnableEvent -= InitializeHiddenStuffs;

        if (SeasonalEventManager.Instance)
            SeasonalEventManager.OnDisableEvent -= DisableHiddenStuffs;
    }

    /// <summary>
    /// Only the hidden-stuff update refreshes the label; every other player action is ignored.
    /// </summary>
    private void HandlePlayerAction(PlayerAction action, params string[] param)
    {
        if (action == PlayerAction.OnHiddenStuffUpdate) 
                UpdateQuantityLabel();
    }

    private void CheckEvent()
    {
        if (SeasonalEventManager.Instance)
        {
            Debug.Log("CheckEvent");
            if (SeasonalEventManager.Instance.state == SeasonalEventStatus.Active && SeasonalEventManager.Instance.eventData.eventMode == EventMode.HiddenStuff)
                InitializeHiddenStuffs();
            else
                DisableHiddenStuffs();
        }
        else
        {
            DisableHiddenStuffs();
    
        }
    }

    private void InitializeHiddenStuffs(params string[] param)
    {
        if (SeasonalEventManager.Instance.eventData.eventMode == EventMode.HiddenStuff)
        {
            loot = SeasonalEventManager.Instance.eventData.loot;
            lootImage.sprite = LootDataUtility.Instance.GetIcon(loot);
            
            TimeSpan timeSinceLast = ServerTime.Instance.now - PlayerDataManager.Instance.GetLastHiddenStuffEvent();

            Debug.Log(string.Format("Server Time :{0} \n HiddenTime:{1} \n HOURS : {2}", ServerTime.Instance.now, PlayerDataManager.Instance.GetLastHiddenStuffEvent(), timeSinceLast.TotalHours));

            // A new hunt starts once more than a day has passed, bringing new items, a fresh
            // timestamp and an unclaimed bonus; 30 hours since the last hunt regenerates, while 20
            // hours keeps the current progress.
            if (timeSinceLast.TotalHours > 24) { 
                PlayerDataManager.Instance.GenerateNewHiddenStuffs();
                PlayerDataManager.Instance.SaveHiddenStuffEvent(ServerTime.Instance.now);
                PlayerDataManager.Instance.SetHiddenStuffHuntBonusClaimedState(false);
            }

            // Called by name through Invoke, so the string must match the UpdateHiddenStuff
            // method.
            Invoke("UpdateHiddenStuff", 0.5f);

        }
    }

    private void UpdateHiddenStuff()
    {
        PlayerActionTracker.Instance.ReportAction(PlayerAction.OnHiddenStuffUpdate);
        root.SetActive(true);
    }

    private void DisableHiddenStuffs(params string[] param)
    {
        // The update is reported even while disabling, so listening nodes re-check their own
        // state.
        if (PlayerActionTracker.Instance)
        {
            PlayerActionTracker.Instance.ReportAction(PlayerAction.OnHiddenStuffUpdate);

        }
        root.SetActive(false);
    }

    
    

    

    /// <summary>
    /// Counts the found items each time it runs; 3 of 5 found shows "3/5", all 5 found shows the
    /// uppercase claim text, and after claiming it shows the completed text. Nothing changes unless
    /// the event is active or seasonal preview is on.
    /// </summary>
    private void UpdateQuantityLabel() {

        if (SeasonalEventManager.Instance)
        {
            if (SeasonalEventManager.Instance.eventData.eventActive || GameSettings.enableSeasonalPreview)
            {
                if (!PlayerDataManager.Instance.hasClaimedHiddenStuffHuntBonus)
                {
                    // The count is stored in a field because OnButtonClick compares it with the
                    // list size.
                    hiddenStuffFound = 0;
                    for (int i = 0; i < PlayerDataManager.Instance.GetHiddenStuffList().Count; i++)
                    {
                        if (PlayerDataManager.Instance.GetHiddenStuffList()[i].isFound)
                            hiddenStuffFound++;
                    }

                    if (hiddenStuffFound < PlayerDataManager.Instance.GetHiddenStuffList().Count)
                        quantityLabel.text = string.Format("{0}/{1}", hiddenStuffFound, PlayerDataManager.Instance.GetHiddenStuffList().Count.ToString());
                    else
                        quantityLabel.text = Google2u.UIDB.Instance.GetRow(Google2u.UIDB.rowIds.ClaimNow).GetStringDataByIndex(GameManager.language).ToUpper();

                }
                else
                    quantityLabel.text = Google2u.UIDB.Instance.GetRow(Google2u.UIDB.rowIds.Completed).GetStringDataByIndex(GameManager.language);

            }
        }
    }

    public void OnButtonClick() {

        // The bonus is given only when every item is found and the bonus is still unclaimed; the
        // claimed state is saved before redrawing so the label reads completed. Otherwise a prompt
        // shows the event loot's name and icon.
        if (hiddenStuffFound >= PlayerDataManager.Instance.GetHiddenStuffList().Count && !PlayerDataManager.Instance.hasClaimedHiddenStuffHuntBonus)
        {
            GiveReward();
            PlayerDataManager.Instance.SetHiddenStuffHuntBonusClaimedState(true);
            UpdateQuantityLabel();
        }
        else
        {
            AudioManager.Instance.Play("event:/UI/Confirm");
            GenericPromptManager.Instance.ShowGenericPromptMenu(new GenericPromptData(null, Google2u.PromptsDB.Instance.GetRow(Google2u.PromptsDB.rowIds.HiddenStuffPrompt).GetStringDataByIndex(GameManager.language), LootDataUtility.Instance.GetLootDisplayName(loot), PopUpColor.TEAL, LootDataUtility.Instance.GetIcon(loot), ButtonOption.SINGLE, null), false);
        }
    }

    private void GiveReward()
    {
        //Reward bonus
        RewardManager.Instance.InitializeAndSaveRewards(GameSettings.hiddenStuffBonusReward, Rarity.RARE, false);
        RewardManager.Instance.ShowRewardMenu(true, false, false);
    }

   
}
