/*
 * Returns a pooled particle effect to the pool once its particle system is no longer alive.
 */
using UnityEngine;
using PathologicalGames;

public class ShurikenSelfDestruct : MonoBehaviour {

	void Update()
	{
		if(!GetComponent<ParticleSystem>().IsAlive())
        {
            PoolManager.Pools["Effects"].Despawn(transform);
        }
	}
}
