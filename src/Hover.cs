/*
 * Moves the object each frame by two curves sampled over a looping 0-to-1 time, relative to where
 * it started.
 */
using UnityEngine;

public class Hover : MonoBehaviour
{
    public AnimationCurve xCurve, yCurve;
    public float speed = 1f, offsetTime = 0f;

    Vector3 initPos, hoverOffset;

    float time = 0f;

    void Start()
    {
        initPos = transform.position;
        time += offsetTime;
    }

    void Update ()
    {
        time += Time.deltaTime * speed;

        // Wraps to 0 rather than subtracting 1, so overshoot is dropped and an offset above 1
        // resets on the first update.
        if (time > 1f)
        {
            time = 0f;
        }

        hoverOffset.x = xCurve.Evaluate(time);
        hoverOffset.y = yCurve.Evaluate(time);
        transform.position = initPos + hoverOffset;
    }
}
