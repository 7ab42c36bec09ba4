/*
 * Full-heal bonus action: after base setup it spawns a heal effect at the middle pod. It sets the
 * hit value to the team's total health and applies one hit to the first pod not named DummyPod,
 * checking slots 1, 0 and then 2.
 */
using UnityEngine;

public class FullHealBonus : CharacterAction
{
    public override void InitializeAction(CombatCharacter data, int? overrideTargetIndex = 0, ActionTarget? targetOverride = ActionTarget.DEFAULT, bool? isSureHit = false, params string[] param)
    {
        // The caller's sure-hit flag and params are not passed on; false and an empty array go to
        // the base instead.
        base.InitializeAction(data, overrideTargetIndex, targetOverride, false, new string[] { });

        tag = "Player";

        PathologicalGames.PoolManager.Pools["Effects"].Spawn("HealEffect", BattleTeamManager.Instance.warPods[1].transform.position, Quaternion.identity);

        combatData.superValue = HealthMeterManager.Instance.GetTotalHealth();

        // Only one pod is ever hit, and if all three are dummies no hit is applied.
        if (BattleTeamManager.Instance.warPods[1].name != "DummyPod")
        {
            ApplyHit(BattleTeamManager.Instance.warPods[1].transform, Vector3.zero, hitSound);
        }
        else if (BattleTeamManager.Instance.warPods[0].name != "DummyPod")
        {
            ApplyHit(BattleTeamManager.Instance.warPods[0].transform, Vector3.zero, hitSound);
        }
        else if (BattleTeamManager.Instance.warPods[2].name != "DummyPod")
        {
            ApplyHit(BattleTeamManager.Instance.warPods[2].transform, Vector3.zero, hitSound);
        }
    }
}
