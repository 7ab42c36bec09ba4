/*
 * Fires a single delayed shot at one target: initialization picks the target, draws a line to it
 * and starts a per-frame routine that fades the line and lands the hit when the fade ends.
 * targetIndex, animTimer and the line end points are shared by these methods, so ResetLineRenderer
 * has to run after the target is settled and before ShotRoutine starts. If the target list is
 * empty, or the chosen target is null or inactive, the routine calls Despawn on every frame
 * instead of hitting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;

public class HighNoonShots : CharacterAction
{
  Vector3 direction = Vector3.zero;
  [SerializeField] LineRenderer lineRenderer = null;
  [SerializeField] Transform tagEffect = null;

  [SerializeField] float animDuration = 0.4f;
  Color startColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
  Color endColor = new Color(1.0f, 1.0f, 1.0f, 0.0f);

  Vector3 targetPos = Vector3.zero;
  Vector3 targetShot = Vector3.zero;

  float animTimer = 0;

  public override void InitializeAction(CombatCharacter data, int? overrideTargetIndex = 0, ActionTarget? targetOverride = ActionTarget.DEFAULT, bool? isSureHit = false, params string[] param)
  {
    base.InitializeAction(data, overrideTargetIndex, targetOverride, false);

    // Damage comes from the floored super value, so 7.8 becomes 7.
    rawDamage = Mathf.FloorToInt(data.combatData.superValue);
    bonusMultiplier = 1.0f;

    // Random.Range with ints excludes the upper bound, so this picks from 0 to Count-1;
    // OverrideTargetUsingTargeter may then replace the index.
    targetIndex = UnityEngine.Random.Range(0, combatTarget.Count);
    OverrideTargetUsingTargeter();
    ResetLineRenderer();

    StartCoroutine(ShotRoutine());
  }

  IEnumerator ShotRoutine()
  {
    while (true)
    {
      if (combatTarget.Count > 0)
      {
        if (combatTarget[targetIndex] != null)
        {
          if (combatTarget[targetIndex].gameObject.activeSelf)
          {
            if (AnimateLineRenderer())
            {
              ApplyHit(combatTarget[targetIndex].transform, combatTarget[targetIndex].center.position, hitSound);
              // Ends this loop after the single hit; without it ApplyHit would run again on every
              // later frame.
              StopAllCoroutines();
            }
          }
          else
          {
            Despawn();
          }
        }
        else
        {
          Despawn();
        }
      }
      else
      {
        Despawn();
      }
      yield return null;
    }
  }

  void ResetLineRenderer()
  {
    if (combatTarget.Count > 0)
    {
      if (combatTarget[targetIndex] != null)
      {
        if (combatTarget[targetIndex].gameObject.activeSelf)
        {
          animTimer = animDuration;

          lineRenderer.SetPosition(0, Vector3.zero);

          targetPos = combatTarget[targetIndex].center.position;
          // Jitters only the horizontal aim, by up to 0.15 units either way.
          targetPos.x += UnityEngine.Random.Range(-0.15f, 0.15f);

          // Converted to this object's local coordinates, the same frame as the origin point set
          // as position 0.
          targetShot = transform.InverseTransformPoint(targetPos);

          lineRenderer.SetPosition(1, targetShot);

          lineRenderer.startColor = startColor;
          lineRenderer.endColor = endColor;
          PoolManager.Pools["Effects"].Spawn(tagEffect, targetPos, Quaternion.identity).GetComponent<RingPop>().InitializeColor(characterRef.combatData.colorType);
        }
      }
    }
  }

  bool AnimateLineRenderer()
  {
    if (animTimer > 0)
    {
      animTimer -= Time.deltaTime;

      // animTimer / animDuration runs from 1 down to 0, so the line starts opaque and fades out:
      // with 0.4 seconds, after 0.2 seconds the ratio is 0.5 and alpha is 0.5.
      lineRenderer.startColor = Color.Lerp(endColor, startColor, animTimer / animDuration);
      lineRenderer.endColor = Color.Lerp(endColor, startColor, animTimer / animDuration);
      return false;
    }
    // Returns true on the first frame that starts with the timer at or below zero, one frame after
    // the fade ends; with animDuration 0 the timer starts at 0, so the hit lands at once and no
    // division happens.
    return true;
  }
}
