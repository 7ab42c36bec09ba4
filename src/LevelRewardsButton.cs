using UnityEngine;

public class LevelRewardsButton : ButtonBehaviour
{
    public void GetLevelRewards()
    {
        // Call reward menu without showing decks
        RewardManager.Instance.ShowRewardMenu(true, false, true);
    }
}
