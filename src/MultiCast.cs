/*
 * Spawns one projectile per target in a timed sequence from a coroutine, then despawns itself. A
 * player-tagged cast fires a single projectile when the Targeter holds a target, or else one at
 * every enemy from the end of the enemy list down, 0.1 seconds apart; any other cast fires at each
 * war pod slot not named DummyPod. While enabled it listens for all enemies being cleared, and
 * then halts the sequence and despawns early.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;

public class MultiCast : SuperAction
{
  public Transform projectile = null;

  void OnEnable()
  {
    // Subscribing here and unsubscribing in OnDisable keeps a pooled, inactive instance from
    // reacting to the event.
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
    base.InitializeAction(data, overrideTargetIndex, targetOverride, isSureHit);
    transform.position = data.center.position;
    // Started by name; StopAllCoroutines in the handler ends it either way.
    StartCoroutine("SuperRoutine");
  }

  IEnumerator SuperRoutine()
  {
    int i;
    if (transform.CompareTag("Player"))
    {
      if (Targeter.Instance.GetTarget() != null)
      {
        OverrideTargetUsingTargeter();
        PoolManager.Pools["Attacks"].Spawn(projectile, Vector3.zero, Quaternion.identity).GetComponent<CharacterAction>().InitializeAction(characterRef, 0, ActionTarget.DEFAULT, isSureHit);
      }
      else
      {
        Debug.Log("Enemy size " + SpawnManager.Instance.enemyList.Count);
        // Count is read once: with three enemies, projectiles go to indices 2, 1 and 0, and
        // Despawn follows 0.1 seconds after the last.
        for (i = SpawnManager.Instance.enemyList.Count - 1; i >= 0; i--)
        {

          Transform clone = PoolManager.Pools["Attacks"].Spawn(projectile, SpawnManager.Instance.enemyList[i].center.position, Quaternion.identity);
          Debug.Log("Targeting " + i + " " + SpawnManager.Instance.enemyList[i].name + " " + isSureHit);
          clone.GetComponent<CharacterAction>().InitializeAction(characterRef, i, ActionTarget.ALL_ENEMY, isSureHit);

          yield return new WaitForSeconds(0.1f);
        }
      }
    }
    else
    {
      // The enemy side checks exactly three slots; the wait follows only a real pod, so dummy
      // slots add no delay.
      for (i = 0; i < 3; i++)
      {
        if (BattleTeamManager.Instance.warPods[i].name != "DummyPod")
        {
          Transform clone = PoolManager.Pools["Attacks"].Spawn(projectile, BattleTeamManager.Instance.warPods[i].center.position, Quaternion.identity);
          clone.GetComponent<CharacterAction>().InitializeAction(characterRef, i, ActionTarget.ALL_PLAYER, false);
          yield return new WaitForSeconds(0.1f);
        }
      }
    }

    Despawn();
  }
}
