/*
 * Turns device tilt into a target rotation each frame and eases a set of transforms toward it.
 */
using UnityEngine;

public class AccelerometerTilter : MonoBehaviour {

    public Transform[] tiltObjects;
    public Transform tiltTarget;
    public Vector3 tiltOffset;

    public float maxTilt = 30;
    public float tiltSpeed = 5;

    [Header("Clamps")]
    public float minX = -1;
    public float maxX = 1;
    public float minY = -1;
    public float maxY = 1;
    public Vector3 rawInput;

    float clampedX = 0;
    float clampedY = 0;

    private void Update()
    {
        rawInput = Input.acceleration;

        // z drives the X angle and x drives Y; with default clamps and maxTilt 30, z = 0.5 gives
        // -15 degrees plus offset.
        clampedX = Mathf.Clamp (rawInput.z, minX, maxX);
        clampedY = Mathf.Clamp (rawInput.x, minY, maxY);

        tiltTarget.localEulerAngles = new Vector3(-clampedX * maxTilt + tiltOffset.x, clampedY * maxTilt + tiltOffset.y, 0 + tiltOffset.z);

        for (int i = 0; i < tiltObjects.Length; i++)
        {
            // Each frame moves a deltaTime × tiltSpeed share of the remaining gap, about 8% at 60
            // fps.
            tiltObjects[i].rotation = Quaternion.Lerp(tiltObjects[i].rotation, tiltTarget.rotation, Time.deltaTime * tiltSpeed);
        }
    }
}
