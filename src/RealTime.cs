/*
 * Gives a frame delta that ignores time scale. Example: at timeScale 0.5, a scaled delta of 0.008
 * returns 0.016. At timeScale 0, it uses the realtime stamps kept in Update, so an Instance must
 * exist in the scene.
 */
using UnityEngine;

public class RealTime : MonoBehaviour
{
    private static RealTime _instance;

	float prevRealTime;
	float thisRealTime;

	public static float deltaTime
	{
		get
		{
			if(Time.timeScale > 0)
			{
				return Time.deltaTime / Time.timeScale;
			}
			else
			{
				// The time since the stamp Update saved on the previous frame.
				return (Time.realtimeSinceStartup - Instance.prevRealTime);
			}
		}
	}

    public static RealTime Instance { get { return _instance; } }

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

	void Update()
	{
		prevRealTime = thisRealTime;
		thisRealTime = Time.realtimeSinceStartup;
	}

}
