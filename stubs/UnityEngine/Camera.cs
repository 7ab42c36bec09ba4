// Stand-in for Unity's Camera (orthographic mapping between screen, viewport and world) and Screen.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>Half the visible height in world units.</summary>
        public float orthographicSize = 5f;

        /// <summary>
        /// The camera on the object tagged MainCamera; with none, one is made under a rig at z -10
        /// (the game's camera sits under a parent whose z it reads).
        /// </summary>
        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindWithTag("MainCamera");
                if (go == null)
                {
                    GameObject rig = new GameObject("Camera Rig");
                    rig.transform.position = new Vector3(0f, 0f, -10f);
                    go = new GameObject("Main Camera");
                    go.tag = "MainCamera";
                    go.transform.SetParent(rig.transform, false);
                }
                Camera cam = go.GetComponent<Camera>();
                return cam != null ? cam : go.AddComponent<Camera>();
            }
        }

        /// <summary>Screen pixels to world; z is the distance in front of the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float halfW = orthographicSize * Screen.width / Screen.height;
            Vector3 local = new Vector3((position.x / Screen.width * 2f - 1f) * halfW,
                (position.y / Screen.height * 2f - 1f) * orthographicSize, position.z);
            return transform.position + transform.rotation * local;
        }

        /// <summary>World to 0..1 across the view; z is the distance in front of the camera.</summary>
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            float halfW = orthographicSize * Screen.width / Screen.height;
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(local.x / halfW * 0.5f + 0.5f, local.y / orthographicSize * 0.5f + 0.5f, local.z);
        }
    }

    public static class Screen
    {
        /// <summary>Pixels; a portrait phone unless the host or a test sets otherwise.</summary>
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }
}
