/*
 * Enemy that registers with the horcrux manager while enabled and points its particle effect at
 * the manager's beneficiary. When disabled, the effect falls back to its own center.
 */
using UnityEngine;

public class HorcruxBlock : Enemy {
    [SerializeField]
    ParticleDirector particleDirector;

    public override void OnEnable() {
        base.OnEnable();
        HorcruxManager.Instance.AddHorcrux(this);
        if (HorcruxManager.Instance.beneficiary) {
            particleDirector.target = HorcruxManager.Instance.beneficiary;
        }
    }

    public override void OnDisable() {
        base.OnDisable();
        HorcruxManager.Instance.RemoveHorcrux(this);
        particleDirector.target = center;
    }

    public void UnhookHorcrux() {
        HorcruxManager.Instance.RemoveHorcrux(this);
        Destroy();
    }

    /// <summary>
    /// Replaces the inherited Destroy: shows the explosion effect, then despawns.
    /// </summary>
    public override void Destroy() {
        PathologicalGames.PoolManager.Pools["Effects"].Spawn("Explosion", center.position, Quaternion.identity).GetComponent<Explosion>().SetupExplosion(deathExplosionSize);
        Despawn();
    }
}
