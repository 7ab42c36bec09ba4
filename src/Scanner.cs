/*
 * Moves onto the targeted character and plays its effect, then applies the hit 1.5 seconds later
 * with isSureHit forced false, and despawns 0.2 seconds after that.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;

public class Scanner : SuperAction
{
  [Header("Effects")]
  public Animator anim = null;

  public override void InitializeAction(CombatCharacter data, int? overrideTargetIndex = 0, ActionTarget? targetOverride = ActionTarget.DEFAULT, bool? isSureHit = false, params string[] param)
  {
    base.InitializeAction(data, overrideTargetIndex, targetOverride, false);

    rawDamage = combatData.superValue;

    StartCoroutine(EffectRoutine());
  }

  IEnumerator EffectRoutine()
  {
    OverrideTargetUsingTargeter();

    transform.position = combatTarget[targetIndex].center.position;
    anim.Play("Effect");
    yield return new WaitForSeconds(1.5f);

    // The hit point passed is the world origin, not the target's position.
    ApplyHit(combatTarget[targetIndex].transform, Vector3.zero, hitSound);

    Invoke("Despawn", 0.2f);
  }

  void OnDisable()
  {
    // Keeps a disabled instance from finishing the wait and applying the hit.
    StopAllCoroutines();
  }
}
