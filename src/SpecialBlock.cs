/*
 * Enemy block whose destruction spawns its optional special action at its center, owned by this
 * block, then an explosion, then despawns. SetBlockHealth overwrites its base health.
 */
using UnityEngine;

public class SpecialBlock : Enemy {
    public GameObject specialAction;
    public void SetBlockHealth(int hp) {
        characterData.hp = hp;
    }
    public override void Destroy() {
        if (specialAction != null) {
            Transform ab = PathologicalGames.PoolManager.Pools["SpecialActions"].Spawn(specialAction);
            ab.position = center.position;
            ab.GetComponent<CharacterAction>().InitializeAction(this);
        }
        PathologicalGames.PoolManager.Pools["Effects"].Spawn("Explosion", center.position, Quaternion.identity).GetComponent<Explosion>().SetupExplosion(deathExplosionSize);
        Despawn();
    }
}
