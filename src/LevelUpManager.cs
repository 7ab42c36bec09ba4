/*
 * Handles the player level-up screen. ShowPlayerLevelUp reads the current level and queues the
 * reward for the next level through RewardManager. It then carries any extra experience over,
 * saves the new level and opens the level-up menu. ClaimReward then closes that menu and shows the
 * queued reward, so it depends on ShowPlayerLevelUp having run first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelUpManager : MonoBehaviour
{
    private static LevelUpManager _instance;

    public static LevelUpManager Instance { get => _instance; }

    public Text levelLabel;

    public PlayerResourcesRenderer playerResourcesRenderer;

    private void Awake()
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

    #region Logic

    public bool canPlayerLevelUp { get => PlayerDataManager.Instance.canPlayerLevelUp; }

    public void ShowPlayerLevelUp()
    {
        //show ui first
        int playerLevel = PlayerDataManager.Instance.GetPlayerLevel();
        // The label shows the level being reached, which is one above the level read before
        // saving.
        levelLabel.text = (playerLevel + 1).ToString();

        //play sound cue
        AudioManager.Instance.Play("event:/Stingers/HeroLevelUp", 2f);
        //show rewards earned
        InitializeAndSaveReward(playerLevel);
        //reset player exp
        var roll = PlayerDataManager.Instance.GetPlayerExp() - PlayerDataManager.Instance.GetExpRequired(playerLevel + 1);
        // Extra experience carries over: with 150 experience and 100 required for the next level,
        // 50 is saved.
        PlayerDataManager.Instance.SavePlayerExp(roll, true);
        //set player level
        PlayerDataManager.Instance.SavePlayerLevel(playerLevel + 1, true);
        //update currency display
        playerResourcesRenderer.UpdateResourceRenderer();

        MenuEventManager.Instance.ShowMenu("LevelUpManager");
    }

    /// <summary>
    /// Takes the level from before the increase and asks for the reward of the next level, which is
    /// why it runs before SavePlayerLevel.
    /// </summary>
    private void InitializeAndSaveReward(int _curLevel)
    {
        List<Reward> rewards = new List<Reward>();
        rewards.Add(PlayerDataManager.Instance.GetLevelUpReward(_curLevel + 1));
        RewardManager.Instance.InitializeAndSaveRewards(rewards, Rarity.COMMON, false);
    }

    public void ClaimReward()
    {
        MenuEventManager.Instance.HideMenu("LevelUpManager", false);
        RewardManager.Instance.ShowRewardMenu(true, false, false);
    }
    #endregion
}
