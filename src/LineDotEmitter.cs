/*
 * Draws the scrolling aiming line from an emitter. In Short mode, Update draws a straight segment
 * to the arrow. In Long and Ricochet modes, FixedUpdate raycasts along transform.up to the first
 * collider, and Ricochet adds a reflected second segment. Start and Stop switch the parts on and
 * off, and Update scrolls both line textures while rendering is enabled.
 */
using UnityEngine;

public class LineDotEmitter : MonoBehaviour
{
    /// <summary>
    /// Both arrays are indexed by the ColorType value; endGradients colour the ricochet segment.
    /// </summary>
    public Gradient[] gradients;
    public Gradient[] endGradients;
    public LayerMask collisionMask;

    public LineRenderer lineRenderer1;
    public LineRenderer lineRenderer2;
    public Transform arrow;
    public SpriteRenderer arrowSprite;

    public float offsetSpeed = 2;

    /// <summary>
    /// The first ray's length.
    /// </summary>
    private float totalDistance = 100;
    private int colorIndex;
    private bool rendererEnabled = false;
    private float offsetTime;
    private LineMode lineMode;

    /// <summary>
    /// Short and Long show the same parts; only Ricochet also shows the second line. The arrow
    /// takes the first colour key of the chosen gradient.
    /// </summary>
    public void StartLineDotEmitter(Transform origin, ColorType colorType, bool _rendererEnabled, LineMode _lineMode)
    {
        transform.position = origin.position;

        rendererEnabled = _rendererEnabled;
        lineMode = _lineMode;

        switch (lineMode)
        {
            case LineMode.Short:
                arrow.gameObject.SetActive(rendererEnabled);
                lineRenderer1.gameObject.SetActive(rendererEnabled);
                lineRenderer2.gameObject.SetActive(false);
                break;
            case LineMode.Long:
                arrow.gameObject.SetActive(rendererEnabled);
                lineRenderer1.gameObject.SetActive(rendererEnabled);
                lineRenderer2.gameObject.SetActive(false);
                break;
            case LineMode.Ricochet:
                arrow.gameObject.SetActive(rendererEnabled);
                lineRenderer1.gameObject.SetActive(rendererEnabled);
                lineRenderer2.gameObject.SetActive(rendererEnabled);
                break;
        }
        colorIndex = (int)colorType;

        arrowSprite.color = gradients[colorIndex].colorKeys[0].color;

        lineRenderer1.colorGradient = gradients[colorIndex];
        lineRenderer2.colorGradient = endGradients[colorIndex];

        gameObject.SetActive(true);
    }

    public void StopLineDotEmitter()
    {
        // Resetting the offset makes the scroll start over on the next use.
        offsetTime = 0;
        rendererEnabled = false;
        arrow.gameObject.SetActive(rendererEnabled);
        lineRenderer1.gameObject.SetActive(rendererEnabled);
        lineRenderer2.gameObject.SetActive(rendererEnabled);
        arrow.gameObject.SetActive(rendererEnabled);
        gameObject.SetActive(false);
    }

    void Update()
    {
        if(rendererEnabled)
        {
            switch (lineMode)
            {
                // Only Short is drawn here; the other modes are positioned in FixedUpdate.
                case LineMode.Short:
                    arrow.gameObject.SetActive(true);
                    lineRenderer1.enabled = true;
                    lineRenderer1.positionCount = 2;
                    lineRenderer1.SetPosition(0, transform.position);
                    lineRenderer1.SetPosition(1, arrow.position);
                    break;
            }
            // The offset grows with time; for example, after 0.5 s at offsetSpeed 2 it is -1, one
            // full texture repeat.
            offsetTime += Time.deltaTime;

            lineRenderer1.material.SetTextureOffset("_MainTex", new Vector2(-offsetTime * offsetSpeed, 0));
            lineRenderer2.material.SetTextureOffset("_MainTex", new Vector2(-offsetTime * offsetSpeed, 0));
            
        }
        else if(!rendererEnabled)
        {
            // While off, the parts are forced hidden every frame, which also undoes any enable
            // done in FixedUpdate.
            arrow.gameObject.SetActive(false);
            lineRenderer1.enabled = false;
            lineRenderer2.enabled = false;
        }

    }

    /// <summary>
    /// This runs whether or not rendering is enabled; when it is off, Update hides the renderers
    /// again before the frame draws.
    /// </summary>
    void FixedUpdate()
    {
        if (lineMode != LineMode.Short)
        {
            arrow.gameObject.SetActive(false);

            float distance = totalDistance;
            Ray2D ray = new Ray2D(transform.position, transform.up);

            RaycastHit2D hit = Physics2D.Raycast(transform.position, transform.up, distance, collisionMask);
            if (hit.collider != null)
            {
                // set primary renderer to first collidable
                lineRenderer1.positionCount = 2;
                lineRenderer1.SetPosition(0, transform.position);
                lineRenderer1.SetPosition(1, hit.point);

                // reduce the remaining distance for next ray to the reflected object

                distance = Mathf.Clamp(distance - hit.distance, 0f, 20f);

                // reflect ray to next object
                Vector3 newRayDir = Vector3.Reflect(ray.direction, hit.normal);
                // The start is pushed one unit along the reflected direction so the second ray
                // does not begin inside the collider just hit. The drawn segment still starts at
                // the hit point.
                Vector2 newOrigin = hit.point + (Vector2)newRayDir;

                lineRenderer1.enabled = true;
                RaycastHit2D newHit = Physics2D.Raycast(newOrigin, newRayDir, distance, collisionMask);
                // Long mode never shows the second segment, even when the reflected ray hits.
                if (newHit.collider != null && lineMode == LineMode.Ricochet)
                {
                    lineRenderer2.positionCount = 2;
                    lineRenderer2.SetPosition(0, hit.point);
                    lineRenderer2.SetPosition(1, newHit.point);

                    lineRenderer2.enabled = true;
                }
                else
                    lineRenderer2.enabled = false;
            }
            else
            {
                lineRenderer1.enabled = false;
                lineRenderer2.enabled = false;
            }
        }

    }
}
