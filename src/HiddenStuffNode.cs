/*
 * One hidden item placed in the scene and identified by nodeID. It shows the event loot's sprite
 * and accepts clicks only while the event or seasonal preview is active in hidden-stuff mode and
 * this item is not yet found, re-checking on each hidden-stuff update. Collecting it marks the
 * node found, grants one of the loot and, after a short delay, broadcasts an update so the
 * manager's count and the other nodes refresh.
 */
using UnityEngine;
using UnityEngine.UI;

public class HiddenStuffNode : MonoBehaviour
{
    // Runtime variables
    // -----------------------------
    public int nodeID;
    public Image stuffImage;
    public Button button;
 
    // Unity methods
    // -----------------------------
    
	private void OnEnable ()
    {
        // Starts hidden and inert, and CheckStuff turns it on only if it qualifies.
        stuffImage.enabled = false;
        button.interactable = false;

        PlayerActionTracker.OnPlayerAction += HandlePlayerAction;
    
            CheckStuff();
        
	}

    

    private void OnDisable()
    {
        PlayerActionTracker.OnPlayerAction -= HandlePlayerAction;
    }

    // All methods
    // -----------------------------

    private void HandlePlayerAction(PlayerAction action, params string[] param)
    {
        if (action == PlayerAction.OnHiddenStuffUpdate && SeasonalEventManager.Instance != null && SeasonalEventManager.Instance.eventData.eventMode == EventMode.HiddenStuff)
        {
            CheckStuff();
        }
    }
    
    private void CheckStuff()
    {
        if (SeasonalEventManager.Instance)
        {
            if (SeasonalEventManager.Instance.state == SeasonalEventStatus.Active || GameSettings.enableSeasonalPreview)
            {
                if (PlayerDataManager.Instance.GetHiddenStuffFoundState(nodeID))
                {
                    stuffImage.enabled = false;
                    button.interactable = false;

                }
                else if (SeasonalEventManager.Instance.eventData.eventMode == EventMode.HiddenStuff)
                {
                    // Copies the sprite from the manager's loot image, so the manager must have
                    // set that image first.
                    stuffImage.sprite = HiddenStuffManager.Instance.lootImage.sprite;
                    stuffImage.enabled = true;
                    button.interactable = true;

                }
            }
            else
            {
                stuffImage.enabled = false;
                button.interactable = false;
            }
        }
        else
        {
            stuffImage.enabled = false;
            button.interactable = false;
        }
        
    }

    /// <summary>
    /// Saves the found state and disables the node at once, before the delayed update goes out.
    /// </summary>
    public void GetStuff() {
        PlayerDataManager.Instance.SaveHiddenStuffFoundStateToTrue(nodeID);
        AudioManager.Instance.Play("event:/UI/GetStar0");
        QuickPrompter.Instance.ShowQuickPrompt(LootDataUtility.Instance.GetLootDisplayName(SeasonalEventManager.Instance.eventData.loot) + " X 1");
        stuffImage.enabled = false;
        button.interactable = false;

        LootDataManager.Instance.SaveNewLootData(HiddenStuffManager.loot, 1);
        // Called by name, so the string must match the UpdateHiddenStuff method.
        Invoke("UpdateHiddenStuff", 0.1f);
    }

    private void UpdateHiddenStuff()
    {
        PlayerActionTracker.Instance.ReportAction(PlayerAction.OnHiddenStuffUpdate);
    }
}
