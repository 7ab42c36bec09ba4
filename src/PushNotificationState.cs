/// <summary>
/// Whether the device is registered for push notifications.
/// </summary>
public enum PushNotificationState { Unregistered, Registered }
