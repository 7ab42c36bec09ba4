/*
 * A singleton banner: each notice plays a sound, sets the label and restarts the Animator state,
 * so back-to-back notices replay the animation from its start.
 */
using UnityEngine;
using UnityEngine.UI;

public class PushNotificationRenderer : MonoBehaviour
{

	[SerializeField]
	Animator anim;

	[SerializeField]
	Text notificationLabel;

	 private static PushNotificationRenderer _instance;
	    public static PushNotificationRenderer Instance { get { return _instance; } }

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

	public void ShowNotification(string message)
	{
        AudioManager.Instance.Play("event:/UI/Notice",1);
		notificationLabel.text = message;
		// Layer 0 at normalized time 0 restarts the clip even if it is already playing.
		anim.Play("ShowNotification", 0, 0f);
	}

	public void HideNotification()
	{
		anim.Play("HideNotification", 0, 0f);
	}
}
