/*
 * Clears a health block by healing one war pod with the LIFE tech power, times 1.5 when the block
 * is hacked. It reports the action, spawns a heal effect at slot 1 and runs the mini shield check.
 * It then hits the first pod not named DummyPod, checking slots in the order 1, 0, 2.
 */
using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Health Block Action
/// - Recover HP to Leader use's war pod instantly 
/// </summary>
public class HealthBlockAction : CharacterAction
{
    public override void InitializeAction(CombatCharacter data, int? overrideTargetIndex = 0, ActionTarget? targetOverride = ActionTarget.DEFAULT, bool? isSureHit = false, params string[] param)
    {
        PlayerActionTracker.Instance.ReportAction(PlayerAction.OnHealthBlockDestroyed);
        base.InitializeAction(data,overrideTargetIndex,targetOverride, false);

        tag = "Player";

        // The effect always appears at slot 1, even when a different pod receives the hit below.
        PoolManager.Pools["Effects"].Spawn("HealEffect", BattleTeamManager.Instance.warPods[1].transform.position, Quaternion.identity);

        combatData.superValue = TechDataManager.Instance.GetSelectedTechTotalPower(TechType.LIFE);


        if (data.HasStatusEffect(StatusEffect.HACK))
        {
            combatData.superValue = combatData.superValue * 1.5f;
        }

        AbilityManager.Instance.MiniShieldCheck();


        // Each branch returns after one hit, so at most one pod heals; if all three are DummyPod,
        // none does.
        if (BattleTeamManager.Instance.warPods[1].name != "DummyPod")
        {
            base.ApplyHit(BattleTeamManager.Instance.warPods[1].transform, default(Vector3), hitSound);
            return;
        }        
        
        if (BattleTeamManager.Instance.warPods[0].name != "DummyPod")
        {
            base.ApplyHit(BattleTeamManager.Instance.warPods[0].transform, default(Vector3), hitSound);
            return;
        } 
        
        if (BattleTeamManager.Instance.warPods[2].name != "DummyPod")
        {
            base.ApplyHit(BattleTeamManager.Instance.warPods[2].transform, default(Vector3), hitSound);
            return;
        }
    }
}
