/*
 * Resets the player's saves to a starting state and reloads the game through the Intro transition.
 * ResetDemo disables the inherited button to block repeat presses, zeroes progress and experience
 * and sets level 1. It leaves Buddy alone in the middle party slot, rebuilds character data and
 * erases tech and loot saves. Finally it logs the reset and transitions after 0.1 seconds.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DemoResetButton : ButtonBehaviour
{
    public Text outputLogLabel;

    public void ResetDemo()
    {
        button.interactable = false;

        // Clear save
        PlayerDataManager.Instance.SavePlayerProgress(0, false);
        PlayerDataManager.Instance.SavePlayerExp(0, true);
        PlayerDataManager.Instance.SavePlayerLevel(1, true);
        PlayerDataManager.Instance.ResetTrigger();

        // Assign Buddy
        PartyData newParty = PartyDataManager.Instance.GetActivePartyData();
        newParty.party0[0] = string.Empty; newParty.party0[1] = "Buddy"; newParty.party0[2] = string.Empty;
        PartyDataManager.Instance.SaveNewParty(newParty);

        // Erase saves
        CharacterDataManager.Instance.RecreateFromInitial();
        TechDataManager.Instance.EraseData();
        LootDataManager.Instance.EraseData();

        if (outputLogLabel)
        {
            outputLogLabel.text += $"[{DateTime.Now}] Demo Reset \n";
        }        

        Invoke("ReloadGame", 0.1f);
    }

    private void ReloadGame()
    {
        TransitionManager.Instance.TransitionOut("Intro");
    }
}
