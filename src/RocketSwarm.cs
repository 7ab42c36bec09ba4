/*
 * Launches ten projectiles from the caster's centre, one every 0.1 seconds, then despawns;
 * clearing all enemies ends the volley early. Each projectile gets only the character, so it uses
 * the default target arguments.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;

public class RocketSwarm : SuperAction
{
  public Transform projectile = null;

  void OnEnable()
  {
    // Unsubscribed in OnDisable, so only active instances respond.
    PlayerActionTracker.OnPlayerAction += PlayerActionHandler;
  }

  void OnDisable()
  {
    PlayerActionTracker.OnPlayerAction -= PlayerActionHandler;
  }

  void PlayerActionHandler(PlayerAction action, params string[] param)
  {
    if (action == PlayerAction.OnAllEnemiesCleared)
    {
      StopAllCoroutines();
      Despawn();
    }
  }

  public override void InitializeAction(CombatCharacter data, int? overrideTargetIndex = 0, ActionTarget? targetOverride = ActionTarget.DEFAULT, bool? isSureHit = false, params string[] param)
  {
    base.InitializeAction(data, overrideTargetIndex, targetOverride, false);
    transform.position = data.center.position;
    StartCoroutine("SuperRoutine");
  }

  IEnumerator SuperRoutine()
  {
    int attackCount = 10;
    for (int i = 0; i < attackCount; i++)
    {
      PoolManager.Pools["Attacks"].Spawn(projectile, transform.position, transform.rotation).GetComponent<CharacterAction>().InitializeAction(characterRef);
      yield return new WaitForSeconds(0.1f);
    }

    Despawn();
  }
}
