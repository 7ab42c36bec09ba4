/*
 * Pooled trail that follows a master transform. Once the master goes inactive it waits the trail's
 * fade time and then despawns, hiding all renderers.
 */
using UnityEngine;
using UnityEngine.UI;
using PathologicalGames;

public class Trail : MonoBehaviour
{
    public TrailRenderer[] trailRenderers;

    private Transform master;

    private bool initialized;

    private float despawnTime;

    private float despawnDuration;

    void OnEnable()
    {
        if (!initialized)
        {
            initialized = true;

            // The first renderer's trail time is used as the despawn delay, so the trail has faded
            // before it is pooled.
            despawnDuration = trailRenderers[0].time;
        }
    }

    public void InitializeTrail(Transform _master, ColorType _colorType)
    {
        master = _master;

        despawnTime = despawnDuration;

        DisableAllTrailRenderers();

        // ColorType values are offset by one, so value 1 picks renderer 0.
        trailRenderers[(int)_colorType - 1].gameObject.SetActive(true);
    }

    void LateUpdate()
    {
        // With no master set, the trail neither moves nor counts down.
        if (master)
        {
            if (master.gameObject.activeSelf)
            {
                transform.position = master.position;
            }
            else
            {
                if (despawnTime > 0)
                {
                    despawnTime -= Time.deltaTime;
                }
                else
                {
                    Despawn();
                }
            }
        }
    }

    void DisableAllTrailRenderers()
    {
        for (int i = 0; i < trailRenderers.Length; i++)
        {
            trailRenderers[i].gameObject.SetActive(false);
        }
    }

    void Despawn()
    {
        DisableAllTrailRenderers();
        PoolManager.Pools["Effects"].Despawn(transform);
    }
}
