/*
 * Clears a shield block by hitting all three war pod slots with a value parsed from the first
 * extra parameter, then despawning.
 */
using Dominance;
using UnityEngine;

/// <summary>
/// Shield Block Action
/// - Instantly recover ACTUAL value to War Pods
/// </summary>
public class ShieldBlockAction : CharacterAction
{
    public override void InitializeAction(CombatCharacter data, int? overrideTargetIndex = 0, ActionTarget? targetOverride = ActionTarget.DEFAULT, bool? isSureHit = false, params string[] param)
    {
        base.InitializeAction(data,overrideTargetIndex,targetOverride, false);

        tag = "Player";

        // param must hold at least one numeric string; an empty array or unparsable text throws
        // here, before any hit.
        combatData.superValue = float.Parse(param[0]);

        base.ApplyHit(BattleTeamManager.Instance.warPods[0].transform, default(Vector3), hitSound);
        base.ApplyHit(BattleTeamManager.Instance.warPods[1].transform, default(Vector3), hitSound);
        base.ApplyHit(BattleTeamManager.Instance.warPods[2].transform, default(Vector3), hitSound);
        Despawn();
    }
}
