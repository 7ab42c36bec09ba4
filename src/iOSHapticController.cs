/*
 * Taptic feedback on iOS devices. This build has no haptic device, so the triggers do nothing.
 * instance makes the controller on first use when no scene placed one, so a caller never meets a
 * missing controller.
 */
using UnityEngine;

public class iOSHapticController : MonoBehaviour
{
    private static iOSHapticController _instance;
    public static iOSHapticController instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = new GameObject("iOSHapticController");
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<iOSHapticController>();
            }
            return _instance;
        }
    }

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

    public void TriggerImpactMedium()
    {
    }
}
