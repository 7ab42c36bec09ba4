/*
 * Pooled coloured ring effect that despawns itself 2 s after each spawn.
 */
using UnityEngine;
using PathologicalGames;

public class RingPop : MonoBehaviour {

    public Color[] colors;
    public SpriteRenderer sprite;
    public SpriteRenderer glowSprite;

    private bool initialized;

	void OnEnable()
	{
        // The first enable only sets the flag; every later enable schedules its own despawn.
        if (!initialized)
        {
            initialized = true;
        }
        else
        {
            PoolManager.Pools["Effects"].Despawn(transform, 2);
        }
	}

    public void InitializeColor(ColorType colorType)
    {
        // The colour is picked by the ColorType value, and the glow copies it.
        sprite.color = colors[(int)colorType];
        glowSprite.color = sprite.color;
    }
}
