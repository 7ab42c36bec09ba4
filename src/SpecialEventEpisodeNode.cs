/*
 * Renders one event level button. It shows the background for the level's chapter, a localized
 * episode or challenge label with a 1-based number, and the stamina cost, and it is enabled only
 * up to the player's event progress. Selecting the button hands its level data to
 * EventCombatSetupManager.
 */
using UnityEngine;
using UnityEngine.UI;
using Google2u;

public class SpecialEventEpisodeNode : ButtonBehaviour
{
    //Inspector
    public Text episodeLabel;
    public Text staminaLabel;
    public GameObject[] difficultyBG;

    //Private
    private LevelData levelData;
    private int episodeIndex;

    public void InitializeNode(LevelData _levelData)
    {
        if (button == null)
        {
            button = GetComponent<Button>();
        }

        levelData = _levelData;
        RenderNode();
    }

    private void RenderNode()
    {
        //background
        for (int i = 0; i < difficultyBG.Length; i++)
        {
            // At most one background is active: the one whose index equals chapterIndex, or none
            // if chapterIndex is out of range.
            if (i == levelData.chapterIndex)
            {
                difficultyBG[i].SetActive(true);
            }
            else
            {
                difficultyBG[i].SetActive(false);
            }
        }

        //label
        var rowId = UIDB.rowIds.Episode;
        // Chapter index 3 uses the challenge level label instead of the episode label.
        if (levelData.chapterIndex == 3)
        {
            rowId = UIDB.rowIds.ChallengeLevel;
        }
        episodeLabel.text = string.Format("{0} {1}", UIDB.Instance.GetRow(rowId).GetStringDataByIndex(GameManager.language).ToUpper(), (levelData.levelIndex + 1).ToString());

        //point to highest level unlocked
        if (PlayerDataManager.Instance.GetEventProgress() >= levelData.levelIndex)
        {
            // Levels up to and including the saved event progress are playable; for example,
            // progress 2 unlocks levelIndex 0 to 2, shown as 1 to 3. The stamina cost is shown
            // either way.
            button.interactable = true;
            staminaLabel.text = levelData.staminaCost.ToString();
        }
        else
        {
            button.interactable = false;
            staminaLabel.text = levelData.staminaCost.ToString();
        }
    }

    public void SelectLevel()
    {
        PlayerActionTracker.Instance.ReportAction(PlayerAction.OnEpisodeSelect);

        EventCombatSetupManager.Instance.InitializeCombatSetup(levelData);
    }
}
