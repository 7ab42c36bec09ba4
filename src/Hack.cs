/*
 * Plays an animated effect on the resolved target and applies the hit after 1.5 seconds. It
 * despawns 0.2 seconds after the hit. rawDamage is taken from superValue for the SUPERDAMAGE path.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Hack : SuperAction
{

    #region PUBLIC MEMBERS
    [Header("Effects")]
    public Animator anim;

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
        // Must run before the target is read, since it may replace combatTarget and clamps
        // targetIndex.
        OverrideTargetUsingTargeter();
        transform.position = combatTarget[targetIndex].center.position;
        anim.Play("Effect");
        yield return new WaitForSeconds(1.5f);
        ApplyHit(combatTarget[targetIndex].transform, Vector3.zero, hitSound);
        Invoke("Despawn", 0.2f);
    }
    #endregion

    private void OnDisable()
    {
        // Stops the pending hit if the object is pooled away during the wait.
        StopAllCoroutines();
    }
}
