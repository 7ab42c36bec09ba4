/*
 * Plays a screen effect and sound, then fires a burst of seven projectiles from the caster's
 * position before despawning. It listens to PlayerActionTracker while enabled and ends early once
 * all enemies are cleared. The coroutine is started by name, and both StopAllCoroutines and
 * Despawn stop it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;
using Google2u;

public class HighNoon : SuperAction
{

    #region PUBLIC MEMBERS
    public Transform projectile;
    #endregion

    #region PRIVATE MEMBERS
    /// <summary>
    /// One cached wait instance, reused on every run.
    /// </summary>
    WaitForSeconds shotWaitTime = new WaitForSeconds(2.2f);
    float screenEffectTime = 4f;
    #endregion

    #region SUBSCRIPTIONS
    private void OnEnable()
    {
        // Subscribes on enable and unsubscribes on disable, so a pooled instance only reacts while
        // it is active.
        PlayerActionTracker.OnPlayerAction += PlayerActionHandler;
    }

    private void OnDisable()
    {
        PlayerActionTracker.OnPlayerAction -= PlayerActionHandler;
    }
    #endregion

    #region PLAYER ACTION HANDLER 

    private void PlayerActionHandler(PlayerAction action, params string[] param)
    {
        if (action == PlayerAction.OnAllEnemiesCleared)
        {
            // Stops the firing loop before despawning, so no more projectiles spawn after the
            // enemies are cleared.
            StopAllCoroutines();
            Despawn();
        }
    }

    #endregion
        
    #region GENERAL METHODS

    public override void InitializeAction(CombatCharacter data, int? overrideTargetIndex = 0, ActionTarget? targetOverride = ActionTarget.DEFAULT, bool? isSureHit = false, params string[] param)
    {
        base.InitializeAction(data, overrideTargetIndex, targetOverride, false);
        transform.position = data.center.position;
        StartCoroutine("SuperRoutine");
    }

    IEnumerator SuperRoutine()
    {
        // The screen effect lasts 4 seconds. The first shot comes 2.2 seconds in, and the last
        // about 0.6 seconds later.
        CombatScreenEffect.Instance.ShowScreenEffect(CombatScreenEffectType.HighNoon, screenEffectTime);
        AudioManager.Instance.Play("event:/Combat/HighNoon", 1f, Vector3.zero);
        yield return shotWaitTime;
        for (int i = 0; i < 7; i++)
        {
            // Each projectile is spawned from the Attacks pool and set up with this action's
            // caster and default arguments, so it picks its own targets.
            PoolManager.Pools["Attacks"].Spawn(projectile, transform.position, transform.rotation).GetComponent<CharacterAction>().InitializeAction(characterRef);
            yield return new WaitForSeconds(0.1f);
        }
        Despawn();
    }
    #endregion
}
