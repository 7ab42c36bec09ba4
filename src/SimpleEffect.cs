/*
 * Pooled effect that despawns itself lifeTime seconds after each spawn; the first enable only sets
 * the flag.
 */
using UnityEngine;
using PathologicalGames;

public class SimpleEffect : MonoBehaviour {

    public float lifeTime = 1.0f;
    private bool initialized;

	void OnEnable()
	{
        if (!initialized)
        {
            initialized = true;
        }
        else
        {
            PoolManager.Pools["Effects"].Despawn(transform, lifeTime);
        }
	}

}
