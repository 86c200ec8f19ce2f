namespace SYRINOR.Core.NotificationAreaModels
{
    /// <summary>
    /// Common base of the notification payloads for each area.
    /// </summary>
    public abstract class BaseNotificationAreaModel
    {
    }
}
