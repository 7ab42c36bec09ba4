/*
 * Enemy that replays its Special animation from the start whenever the player action tracker
 * reports a plasma eater attract. It takes no damage from splash hits.
 */
using UnityEngine;

public class PlasmaEaterEnemy : Enemy {
    public override void OnEnable() {
        base.OnEnable();
        // This subscription is paired with the unsubscribe in OnDisable, so reuse does not add
        // duplicate handlers.
        PlayerActionTracker.OnPlayerAction += HandlePlayerActionDel;
    }
    public override void OnDisable() {
        base.OnDisable();
        PlayerActionTracker.OnPlayerAction -= HandlePlayerActionDel;
    }
    private void HandlePlayerActionDel(PlayerAction action, params string[] param) {
        if (action == PlayerAction.OnPlasmaEaterAttract) {
            anim.Play("Special", -1, 0f);
        }
    }
    public override void TakeHit(HitData hitData) {
        if (hitData.actionIntent == ActionIntent.SPLASHDAMAGE) {
            // The hit still goes through the base TakeHit, with a value of zero.
            hitData.hitValue = 0;
        }
        base.TakeHit(hitData);
    }
}
