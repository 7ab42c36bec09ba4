/*
 * Pooled thruster effect that shows the child matching a colour and despawns despawnDuration
 * seconds after InitializeThrusters.
 */
using UnityEngine;
using PathologicalGames;

public class Thrusters : MonoBehaviour
{
    public GameObject[] colors;

    public float despawnDuration = 2.0f;

    private float despawnTime;

    public void InitializeThrusters(ColorType _colorType)
    {
        despawnTime = despawnDuration;

        for (int i = 0; i < colors.Length; i++)
        {
            colors[i].SetActive(false);
        }

        // ColorType values are offset by one, so value 1 shows element 0.
        colors[(int)_colorType-1].gameObject.SetActive(true);
    }

    void LateUpdate()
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

    void Despawn()
    {
        PoolManager.Pools["Effects"].Despawn(transform);
    }
}
