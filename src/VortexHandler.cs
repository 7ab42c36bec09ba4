/*
 * Holds a camera's Vortex effect so VortexController can find it with GetComponent.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class VortexHandler : MonoBehaviour {

    public Vortex vortex;
}
