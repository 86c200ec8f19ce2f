// Stand-in for the Plugin.FirebasePushNotification package (not served here): no push service reaches this machine, so the host hands notifications in through the Raise methods.
using System;
using System.Collections.Generic;

namespace Plugin.FirebasePushNotification
{
    public static class CrossFirebasePushNotification
    {
        public static FirebasePushNotification Current { get; } = new FirebasePushNotification();
    }

    public class FirebasePushNotification
    {
        readonly List<IDictionary<string, object>> shown = new List<IDictionary<string, object>>();

        public event EventHandler<FirebasePushNotificationTokenEventArgs> OnTokenRefresh;
        public event EventHandler<FirebasePushNotificationDataEventArgs> OnNotificationReceived;
        public event EventHandler<FirebasePushNotificationResponseEventArgs> OnNotificationOpened;
        public event EventHandler<FirebasePushNotificationResponseEventArgs> OnNotificationAction;

        // The notifications shown in the tray and not yet cleared.
        public IReadOnlyList<IDictionary<string, object>> Notifications
        {
            get
            {
                lock (shown)
                    return shown.ToArray();
            }
        }

        public void ClearAllNotifications()
        {
            lock (shown)
                shown.Clear();
        }

        public void RaiseTokenRefresh(string token) => OnTokenRefresh?.Invoke(this, new FirebasePushNotificationTokenEventArgs(token));

        public void RaiseNotificationReceived(IDictionary<string, object> data)
        {
            lock (shown)
                shown.Add(data);
            OnNotificationReceived?.Invoke(this, new FirebasePushNotificationDataEventArgs(data));
        }

        // A tap on a shown notification.
        public void RaiseNotificationOpened(IDictionary<string, object> data)
        {
            lock (shown)
                shown.Remove(data);
            OnNotificationOpened?.Invoke(this, new FirebasePushNotificationResponseEventArgs(data));
        }

        // A tap on one of a notification's action buttons.
        public void RaiseNotificationAction(IDictionary<string, object> data) => OnNotificationAction?.Invoke(this, new FirebasePushNotificationResponseEventArgs(data));
    }

    public class FirebasePushNotificationTokenEventArgs : EventArgs
    {
        public FirebasePushNotificationTokenEventArgs(string token) => Token = token;

        public string Token { get; }
    }

    public class FirebasePushNotificationDataEventArgs : EventArgs
    {
        public FirebasePushNotificationDataEventArgs(IDictionary<string, object> data) => Data = data;

        public IDictionary<string, object> Data { get; }
    }

    public class FirebasePushNotificationResponseEventArgs : EventArgs
    {
        public FirebasePushNotificationResponseEventArgs(IDictionary<string, object> data) => Data = data;

        public IDictionary<string, object> Data { get; }
    }
}
