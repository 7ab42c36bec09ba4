/*
 * Clears an energy block by hitting war pods with a fixed super value. A hacked block hits every
 * pod not named DummyPod among the first three slots; otherwise only the last active war pod is
 * hit.
 */
using UnityEngine;

/// <summary>
/// Energy Block Action
/// - Gain 100 SP instantly
/// </summary>
public class EnergyBlockAction : CharacterAction
{
    public override void InitializeAction(CombatCharacter data, int? overrideTargetIndex = 0, ActionTarget? targetOverride = ActionTarget.DEFAULT, bool? isSureHit = false, params string[] param)
    {
        PlayerActionTracker.Instance.ReportAction(PlayerAction.OnSuperBlockDestroyed);
        base.InitializeAction(data,overrideTargetIndex,targetOverride, false);

        tag = "Player";

        // A fixed value, unlike the other blocks, which read tech power.
        combatData.superValue = 100;

        if (data.HasStatusEffect(StatusEffect.HACK))
        {
            for (int i = 0; i < 3; i++)
            {
                // Pods named DummyPod get no hit.
                if (BattleTeamManager.Instance.warPods[i].name != "DummyPod")
                {
                    base.ApplyHit(BattleTeamManager.Instance.warPods[i].transform, default(Vector3), hitSound);
                }
            }

        }
        else
        {
            base.ApplyHit(CombatManager.Instance.GetLastActiveWarPod().transform, default(Vector3), hitSound);
        }
    }
}
