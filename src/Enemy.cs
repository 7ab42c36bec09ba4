/*
 * Each sequenced action plays a bounce and uses a per-enemy turn counter to pick a super attack or
 * a normal attack. The attack coroutine then fires the configured shots from random spawn points,
 * or only deducts the action count. The tile sprite is shown and parented on setup and hidden on
 * disable. An editor menu helper rebinds the parent constraint to the child named Front.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Animations;

public class Enemy : TileCharacter {
    protected int turn = 1;
    
    public override void OnDisable() {
        base.OnDisable();
        if (tile) {
            tile.gameObject.SetActive(false);
        }
    }
    protected override void SetupTiles() {
        base.SetupTiles();
        if (tileAtlas && tile) {
            tile.gameObject.SetActive(true);
            if (CombatManager.Instance) {
                CombatManager.Instance.ParentTile(tile.transform);
            } else {
                tile.transform.SetParent(null);
            }
        }
    }
    public override void SequenceAction() {
        anim.Play("Bounce");
        // With specialAttackTurn 3, turns 3, 6 and 9 use the super. A super of None or the HACK
        // status falls back to Attack.
        if (turn % characterData.specialAttackTurn == 0 && characterData.super != Google2u.SuperDB.rowIds.None && !HasStatusEffect(StatusEffect.HACK)) {
            SuperAttack();
        } else {
            Attack();
        }
        turn++;
    }

    public override IEnumerator AttackRoutine() {
        if (!attack) {
            yield return new WaitForSeconds(0.1f);
            DeductActionCount();
        } else if (HasStatusEffect(StatusEffect.HACK) && combatData.super != Google2u.SuperDB.rowIds.None && combatData.specialAttackTurn == 1) {
            yield return null;
            DeductActionCount();
        } else {
            for (int shot = 0; shot < characterData.shots; shot++) {
                int pos = Random.Range(0, attackSpawnPoints.Count);
                Transform attackObj = PathologicalGames.PoolManager.Pools["Attacks"].Spawn(attack, attackSpawnPoints[pos].position, attackSpawnPoints[pos].rotation);
                // Adds a random spin of up to 90 degrees either way about the z axis.
                attackObj.Rotate(Vector3.forward * Random.Range(-90.0f, 90.0f));
                attackObj.GetComponent<CharacterAction>().InitializeAction(this);
                yield return new WaitForSeconds(0.1f);
            }
        }
        StopCoroutine("AttackRoutine");
    }

    [ContextMenu("Set Constraints")]
    public void SetupAllConstraints() {
        ParentConstraint constraint = transform.GetComponentInChildren<ParentConstraint>();
        Transform[] trans = transform.GetComponentsInChildren<Transform>();
        Transform front = null;
        foreach (Transform child in trans) {
            if (child.name == "Front")
                front = child;
        }
        ConstraintSource constraintSource = new ConstraintSource();
        constraintSource.sourceTransform = front;
        constraintSource.weight = 1;
        // Sources are removed from the end so the remaining indices stay valid.
        for (int i = constraint.sourceCount - 1; i >= 0; i--) {
            constraint.RemoveSource(i);
        }
        constraint.AddSource(constraintSource);
    }
}
