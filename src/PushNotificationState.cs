/// <summary>
/// Whether the device is registered for push notifications; Unknown until a platform manager reports.
/// </summary>
public enum PushNotificationState { Unknown, Unregistered, Registered }
