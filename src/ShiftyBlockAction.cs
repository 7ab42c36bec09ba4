/*
 * Clears a shifty block by awarding a random number of coins. The base amount is doubled when the
 * block is hacked; otherwise it is scaled down by the block's turn count. The final amount is
 * shown by a pooled coin effect at the block's center and passed to the shifty coin total.
 */
using Dominance;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// Shifty Block Action
/// - Gain shifty coins 
/// </summary>
public class ShiftyBlockAction : CharacterAction
{
    public override void InitializeAction(CombatCharacter data, int? overrideTargetIndex = 0, ActionTarget? targetOverride = ActionTarget.DEFAULT, bool? isSureHit = false, params string[] param)
    {
        PlayerActionTracker.Instance.ReportAction(PlayerAction.OnHealthBlockDestroyed);
        base.InitializeAction(data,overrideTargetIndex,targetOverride, false);

        tag = "Player";

        // Unity's integer Random.Range excludes the maximum, so the base runs from
        // minShiftyCoinsAmount up to maxShiftyBlockRewardAmount minus one.
        int rewardAmount = Random.Range(GameSettings.minShiftyCoinsAmount, GameSettings.maxShiftyBlockRewardAmount);


        if (data.HasStatusEffect(StatusEffect.HACK))
        {
            // Hacked blocks skip the turn scaling entirely, so a base of 20 pays 40 on any turn.
            rewardAmount = rewardAmount * 2;
        }
        else
        {
            // Turns 0 and 1 pay in full, and each later turn lowers the multiplier by 0.1; for
            // example, a base of 17 on turn 4 gives RoundToInt(11.9) = 12.
            switch (data.turnCount)
            {

                case 0: // 1st Turn

                    rewardAmount = Mathf.RoundToInt(rewardAmount * 1f);

                    break;

                case 1: // 2nd Turn

                    rewardAmount = Mathf.RoundToInt(rewardAmount * 1f);

                    break;

                case 2: // 3rd Turn

                    rewardAmount = Mathf.RoundToInt(rewardAmount * 0.9f);

                    break;

                case 3: // 4th Turn

                    rewardAmount = Mathf.RoundToInt(rewardAmount * 0.8f);

                    break;

                case 4: // 5th Turn

                    rewardAmount = Mathf.RoundToInt(rewardAmount * 0.7f);

                    break;

                case 5: // 6th Turn

                    rewardAmount = Mathf.RoundToInt(rewardAmount * 0.6f);

                    break;

                case 6: // 7th Turn

                    rewardAmount = Mathf.RoundToInt(rewardAmount * 0.5f);

                    break;

                case 7: // 8th Turn

                    rewardAmount = Mathf.RoundToInt(rewardAmount * 0.4f);

                    break;

                case 8: // 9th Turn

                    rewardAmount = Mathf.RoundToInt(rewardAmount * 0.3f);

                    break;

                case 9: // 10th Turn

                    rewardAmount = Mathf.RoundToInt(rewardAmount * 0.2f);

                    break;

                default: // 11th Turn onward

                    // From turn 10 on, small bases can round to zero: a base of 4 gives
                    // RoundToInt(0.4) = 0.
                    rewardAmount = Mathf.RoundToInt(rewardAmount * 0.1f);

                    break;
            }
        }


        Transform t = PoolManager.Pools["Effects"].Spawn("CoinEffect");
        t.position = data.center.position;
        t.GetComponent<CoinRenderer>().SetupCoinRenderer(rewardAmount);

        // update current shifty coins in Dominance
        DominanceManager.Instance.UpdateShiftyCoins(rewardAmount);

        Despawn();
    }
}
