/*
 * Clears a key block by setting up combat data, saving one key to the player's data and
 * despawning; no hit is applied.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Key Block Action
/// - Gain 1 Key point to be used in Infinite Mode
/// </summary>
public class KeyBlockAction : CharacterAction
{
    public override void InitializeAction(CombatCharacter data, int? overrideTargetIndex = 0, ActionTarget? targetOverride = ActionTarget.DEFAULT, bool? isSureHit = false, params string[] param)
    {
        base.InitializeAction(data,overrideTargetIndex,targetOverride, false);
        PlayerDataManager.Instance.SavePlayerKeys(1, true);
        Despawn();
    }
}
