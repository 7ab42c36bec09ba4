/*
 * Applies one randomly chosen status effect to a target after a short animation. The coroutine
 * places the object on the caster, turned 180 degrees for enemies, then resolves the target and
 * moves there. It plays the animation if present and replaces applyStates with one random entry
 * from statusList. After one second it hits, then despawns two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Curse : SuperAction
{

    #region PUBLIC MEMBERS
    [Header("Effects")]
    public Animator anim;

    /// <summary>
    /// Pool of effects to pick from. It must hold at least one entry.
    /// </summary>
    public StatusEffect[] statusList;

    #endregion

    #region GENERAL METHODS
    public override void InitializeAction(CombatCharacter data, int? overrideTargetIndex = 0, ActionTarget? targetOverride = ActionTarget.DEFAULT, bool? isSureHit = false, params string[] param)
    {
        base.InitializeAction(data, overrideTargetIndex, targetOverride, isSureHit);
        rawDamage = combatData.superValue;
        StartCoroutine(EffectRoutine());
    }

    private IEnumerator EffectRoutine()
    {
        if (CompareTag("Player"))
        {
            transform.position = characterRef.center.position;
            transform.rotation = Quaternion.identity;

        }
        else
        {
            transform.position = characterRef.center.position;
            transform.rotation = Quaternion.identity;
            // Only the enemy version is flipped. The rotation is kept when the position is later
            // moved to the target.
            transform.Rotate(Vector3.forward * 180);
        }

        OverrideTargetUsingTargeter();

        transform.position = combatTarget[targetIndex].center.position;

        if(anim != null)
        {
            anim.Play("Effect");
        }
        
        // ApplyHit copies applyStates into the hit, so the one entry picked here is the only state
        // applied.
        applyStates = new StatusEffect[] { statusList[Random.Range(0, statusList.Length)] };


        yield return new WaitForSeconds(1f);
        ApplyHit(combatTarget[targetIndex].transform, Vector3.zero, hitSound); 
        Invoke("Despawn", 2f);
    }
    #endregion

    private void OnDisable()
    {
        // Cancels the pending hit if the object is disabled early.
        StopAllCoroutines();
    }
}
