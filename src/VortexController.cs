/*
 * Drives a camera's Vortex image effect, in edit mode too, centring the swirl on a target's screen
 * position each frame. It also offers ripple and particle triggers. OnEnable finds the effect
 * through a VortexHandler on the override camera or the main camera, and OnDisable zeroes and
 * releases it.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

[ExecuteInEditMode]
public class VortexController : MonoBehaviour {

    public Transform target;

    public Vortex vortex;

    public Vector2 radius;
    public float angle;
    public Vector2 center;

    public GameObject particleEffect;

    public Camera cameraOverride = null;

	void OnEnable()
	{
        Debug.Log(gameObject.name);
        // The lookup runs only when no Vortex is assigned; a found effect is switched on.
        if (vortex == null)
        {
            if (cameraOverride != null && cameraOverride.GetComponent<VortexHandler>())
            {
                vortex = cameraOverride.GetComponent<VortexHandler>().vortex;
            }
            else if (Camera.main.GetComponent<VortexHandler>())
            {
                vortex = Camera.main.GetComponent<VortexHandler>().vortex;
            }
            else
            {
                Debug.LogWarning("Vortex component not attached to MainCamera");
            }

            if (vortex != null)
                vortex.enabled = true;
        }
	}

	void Update()
	{
        if(vortex)
        {
            if (cameraOverride != null)
            {
                // Viewport coordinates run 0 to 1 across the view, which is what the effect's
                // center is set to.
                center = cameraOverride.WorldToViewportPoint(target.position);
            }
            else
            {
                center = Camera.main.WorldToViewportPoint(target.position);
            }

            vortex.radius = radius;
            vortex.angle = angle;
            vortex.center = center;
        }
	}

    public void PlayRippleEffect()
    {
        RippleEffect.Instance.EmitRipple(target.position, DimensionSpace.World);
    }

    public void PlayParticleEffect()
    {
        particleEffect.SetActive(true);
    }

	/// <summary>
	/// The reference is cleared after zeroing the effect, so the next enable looks it up again.
	/// </summary>
	void OnDisable()
	{
        if (vortex == null)
            return;

        vortex.radius = Vector2.zero;
        vortex.angle = 0;
        vortex.center = Vector2.zero;

        vortex.enabled = false;
        vortex = null;

    }
}
