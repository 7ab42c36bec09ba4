/*
 * Shakes the camera around its resting position, with a small, medium or big strength. A new shake
 * replaces the one running, and the camera always comes back to where it rested.
 */
using System.Collections;
using UnityEngine;

public class CameraShakeManager : MonoBehaviour
{
    #region SINGLETON PATTERN
    static CameraShakeManager _instance;

    public static CameraShakeManager Instance
    {
        get
        {
            return _instance;
        }
    }
    #endregion

    public Transform cameraRoot;

    [Header("Strength: offset in world units, time in seconds")]
    public float smallShakeOffset = 0.05f;
    public float smallShakeTime = 0.15f;
    public float mediumShakeOffset = 0.1f;
    public float mediumShakeTime = 0.25f;
    public float bigShakeOffset = 0.2f;
    public float bigShakeTime = 0.4f;

    /// <summary>
    /// Captured when each shake routine starts, so it only holds the true rest position if the
    /// camera is at rest at that moment.
    /// </summary>
    private Vector3 restPosition;
    private bool isShaking;

    private void Awake()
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

    public void SmallCameraShake()
    {
        Shake(CameraShakeStrength.small);
    }

    public void MediumCameraShake()
    {
        Shake(CameraShakeStrength.medium);
    }

    public void BigCameraShake()
    {
        Shake(CameraShakeStrength.big);
    }

    /// <summary>
    /// Maps the strength to an offset and a duration; a value outside the three cases leaves both
    /// at 0, so the routine's loop never runs and it only snaps the camera back to where it stands.
    /// </summary>
    void Shake(CameraShakeStrength strength)
    {
        float offset = 0f;
        float time = 0f;

        switch (strength)
        {
            case CameraShakeStrength.small:
                offset = smallShakeOffset;
                time = smallShakeTime;
                break;
            case CameraShakeStrength.medium:
                offset = mediumShakeOffset;
                time = mediumShakeTime;
                break;
            case CameraShakeStrength.big:
                offset = bigShakeOffset;
                time = bigShakeTime;
                break;
        }

        // Stopping the running shake leaves the camera displaced, so it is put back at rest before
        // the new routine reads restPosition; otherwise each interrupted shake would shift the
        // resting point.
        if (isShaking)
        {
            // This stops every coroutine on this component, not only the shake.
            StopAllCoroutines();
            cameraRoot.localPosition = restPosition;
        }

        StartCoroutine(ShakeRoutine(offset, time));
    }

    /// <summary>
    /// The offset dies down over the shake; unscaled time keeps it short in slow motion.
    /// </summary>
    IEnumerator ShakeRoutine(float offset, float time)
    {
        isShaking = true;
        restPosition = cameraRoot.localPosition;

        float elapsed = 0f;
        while (elapsed < time)
        {
            // Linear falloff: for a medium shake (0.1 over 0.25 s), at 0.125 s the offset is 0.1 ×
            // (1 − 0.5) = 0.05.
            float currentOffset = offset * (1f - elapsed / time);
            // Only x and y jitter; z keeps its resting value.
            cameraRoot.localPosition = restPosition + new Vector3(Random.Range(-currentOffset, currentOffset), Random.Range(-currentOffset, currentOffset), 0f);

            yield return null;
            // Time is added after the frame is shown, so the first frame shakes at full offset.
            elapsed += Time.unscaledDeltaTime;
        }

        cameraRoot.localPosition = restPosition;
        isShaking = false;
    }
}
