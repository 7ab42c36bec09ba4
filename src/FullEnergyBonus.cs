using UnityEngine;

// Skills with elements that return player's energies back to maximum is FullEnergyBonus skills
// available elements: None
public class FullEnergyBonus : CharacterAction
{
    public override void InitializeAction(CombatCharacter data, int? overrideTargetIndex = 0, ActionTarget? targetOverride = ActionTarget.DEFAULT, bool? isSureHit = false, params string[] param)
    {
        base.InitializeAction(data, overrideTargetIndex, targetOverride, false);

        tag = "Player";
        combatData.superValue = 100;
        
        for (int i = 0; i < 3; i++)
        {
            if (BattleTeamManager.Instance.warPods[i].name != "DummyPod")
            {
                ApplyHit(BattleTeamManager.Instance.warPods[i].transform, Vector3.zero, hitSound);
            }
        }
    }
}
