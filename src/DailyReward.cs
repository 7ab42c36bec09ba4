/// <summary>
/// One daily reward, given by its type, rarity and quantity.
/// </summary>
[System.Serializable]
public struct DailyReward
{
    public DailyRewardType rewardType;
    public Rarity rarity;
    public int quantity;
}
