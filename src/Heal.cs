/*
 * Heals a single war pod as soon as it starts, with no travel. The heal effect is always spawned
 * at pod 1. The hit goes to the first pod not named DummyPod, checked in the order 1, 0, 2.
 * ApplyHit accepts a player-on-player hit only for heal, energy boost or shield intents.
 */
using UnityEngine;
using PathologicalGames;

public class Heal : SuperAction
{

    #region PUBLIC MEMBERS
    public Transform healEffect;

    #endregion

    #region GENERAL METHODS
    public override void InitializeAction(CombatCharacter data, int? overrideTargetIndex = 0, ActionTarget? targetOverride = ActionTarget.DEFAULT, bool? isSureHit = false, params string[] param)
    {
        // isSureHit is forced to false.
        base.InitializeAction(data, overrideTargetIndex, targetOverride, false);
        // The effect and this transform are placed on pod 1 even when the hit falls back to pod 0
        // or pod 2.
        PoolManager.Pools["Effects"].Spawn(healEffect, BattleTeamManager.Instance.warPods[1].transform.position, Quaternion.identity);
        transform.position = BattleTeamManager.Instance.warPods[1].transform.position;

        // If all three pods are named DummyPod, no hit is applied.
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
    #endregion

}
