/*
 * Clears a beam block by hitting every block in its row. InitializeAction only starts the
 * coroutine, and the base setup happens inside it. After a short wait for beam blocks, the
 * coroutine reports the action and sets the BOOM tech power as the hit value, raised by half when
 * the block is hacked. It then emits a ripple, hits each row block, plays the explosion animation
 * and despawns.
 */
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;

/// <summary>
/// Beam Block Action
/// - Insta-K.O. all blocks of the same row
/// </summary>
public class BeamBlockAction : CharacterAction
{
    public UnityEngine.Animator anim;

    public override void InitializeAction(CombatCharacter data, int? overrideTargetIndex = 0, ActionTarget? targetOverride = ActionTarget.DEFAULT, bool? isSureHit = false, params string[] param)
    {
        // delayed implementation - took place after vfx particle playback
        StartCoroutine(DelayedExplosion(data));
    }

    /// <summary>
    /// One cached 0.03-second wait, reused on every run.
    /// </summary>
    UnityEngine.WaitForSeconds delay = new UnityEngine.WaitForSeconds(0.03f);

    private IEnumerator DelayedExplosion(CombatCharacter _data)
    {

        // The row is read before the wait. The check below therefore skips entries whose objects
        // were destroyed in the meantime.
        List<UnityEngine.Transform> neighbours = SpawnManager.Instance.GetBlocksFromSameRow(_data.transform);


        if (_data.gameObject.name.Contains("BeamBlock"))
        {
            yield return delay;
        }

        PlayerActionTracker.Instance.ReportAction(PlayerAction.OnBoomBlockDestroyed);
        base.InitializeAction(_data);

        tag = "Player";

        combatData.superValue = TechDataManager.Instance.GetSelectedTechTotalPower(TechType.BOOM);
        if (_data.HasStatusEffect(StatusEffect.HACK))
        {
            combatData.superValue = combatData.superValue * 1.5f;
        }
         
        RippleEffect.Instance.EmitRipple(_data.transform.position, DimensionSpace.World);

        for (int i = 0; i < neighbours.Count; i++) 
        {
            if (neighbours[i])
            {
                UnityEngine.Debug.Log(neighbours[i].name + " BOOM");
                base.ApplyHit(neighbours[i].transform, default(UnityEngine.Vector3), hitSound);
            }
        }

        anim.Play("BeamExplosion", -1, 0);

        Despawn();
    }
}
