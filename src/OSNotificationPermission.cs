/// <summary>
/// Notification permission states with fixed integer values, starting at zero for undetermined.
/// </summary>
public enum OSNotificationPermission
{
    NotDetermined = 0,
    Denied = 1,
    Authorized = 2
}
