/*
 * Clears a boom block by hitting every enemy in the battle. It reports the action, sets up combat
 * data and uses the BOOM tech power as the hit value, times 1.5 when the block is hacked. It then
 * applies one hit per enemy, runs two ability checks and despawns.
 */
using System.Collections.Generic;
using Dominance;
using UnityEngine;

/// <summary>
/// Boom Block Action
/// - Damage all enemies in battle
/// </summary>
public class BoomBlockAction : CharacterAction
{
    public override void InitializeAction(CombatCharacter data, int? overrideTargetIndex = 0, ActionTarget? targetOverride = ActionTarget.DEFAULT, bool? isSureHit = false, params string[] param)
    {
        PlayerActionTracker.Instance.ReportAction(PlayerAction.OnBoomBlockDestroyed);
        base.InitializeAction(data,overrideTargetIndex,targetOverride, false);

        tag = "Player";

        combatData.superValue = TechDataManager.Instance.GetSelectedTechTotalPower(TechType.BOOM);

        if (data.HasStatusEffect(StatusEffect.HACK))
        {
            combatData.superValue = combatData.superValue * 1.5f;
        }

        List<CombatCharacter> allEnemies = new List<CombatCharacter>();

        // The new list is discarded, so allEnemies is the spawn manager's list itself, not a copy.
        allEnemies = SpawnManager.Instance.enemyList;

        for (int i=0;i< allEnemies.Count;i++)
        {
            base.ApplyHit(allEnemies[i].transform, default(Vector3), hitSound);
        }
        AbilityManager.Instance.IPMArtifactCheck();
        AbilityManager.Instance.EBOMBCheck();

        Despawn();
    }
}
