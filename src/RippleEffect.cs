/*
 * The screen ripple of explosions, shockwaves and upgrades. EmitRipple starts a ripple at a point
 * given in world or screen space; with nothing drawn, the component keeps the ripple last emitted.
 */
using UnityEngine;

public class RippleEffect : MonoBehaviour
{
    private static RippleEffect _instance;
    public static RippleEffect Instance { get { return _instance; } }

    public Vector3 lastRipplePosition { get; private set; }
    public DimensionSpace lastRippleSpace { get; private set; }

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        if (_instance != this)
        {
            Destroy(gameObject);
        }
    }

    public void EmitRipple(Vector3 position, DimensionSpace space)
    {
        lastRipplePosition = position;
        lastRippleSpace = space;
    }
}
