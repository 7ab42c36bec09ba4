/*
 * Shows the push registration state on a label and lets the player turn notifications off. While
 * enabled, it rebuilds the label each time PushNotificationManager raises OnRegistrationEvent.
 */
using UnityEngine;
using UnityEngine.UI;


public class PushNotificationButton : ButtonBehaviour
{
	public Text label;

	void OnEnable()
	{
		SetupButtonLabel();
		PushNotificationManager.OnRegistrationEvent += SetupButtonLabel;
	}
	void OnDisable()
	{
		PushNotificationManager.OnRegistrationEvent -= SetupButtonLabel;
	}

	void SetupButtonLabel()
	{
		if(PushNotificationManager.state == PushNotificationState.Registered)
		{
			label.text = "[✔]";
		}
		else if(PushNotificationManager.state == PushNotificationState.Unknown || PushNotificationManager.state == PushNotificationState.Unregistered)
		{
			label.text = "[✖]";
		}
	}

	public void TogglePushNotifications()
	{
		AudioManager.Instance.Play("event:/UI/Confirm");
		// The busy text stays until a later registration event changes the label.
		label.text = Google2u.UIDB.Instance.GetRow(Google2u.UIDB.rowIds.Busy).GetStringDataByIndex((int)GameManager.language).ToUpper();
        if(PushNotificationManager.state == PushNotificationState.Registered)
		{
			PushNotificationManager.Instance.ReportState(PushNotificationState.Unregistered);
        }
	}
}
