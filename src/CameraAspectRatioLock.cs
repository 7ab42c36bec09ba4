/*
 * On screens narrower than the threshold, keeps the orthographic camera's visible width equal to
 * its width at the reference resolution by resizing the camera once in Awake.
 */
using UnityEngine;

public class CameraAspectRatioLock : MonoBehaviour
{
    public Camera cam;

    public float heightReference = 1920;
    public float widthReference = 1080;

    // DEFAULT THRESHOLD //
    // 16:9 = 0.5625
    // 4:3 = 0.75  
    public float lockThreshold = 0.7f;

    void Awake()
    {
        float aspectThreshold = (float)Screen.width / (float)Screen.height;

        if (aspectThreshold < lockThreshold)
        {
            float orthoReference = cam.orthographicSize / heightReference * widthReference;
            // Example: size 9.6 at the 1080x1920 reference gives a half-width of 5.4, so on a
            // 1080x2400 screen the size becomes 12.
            cam.orthographicSize = orthoReference / Screen.width * Screen.height;
        }
    }
}
