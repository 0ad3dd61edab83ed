using Android.App;
using Android.Content;
using Android.Service.Notification;

namespace xfNotifications.Droid {
    /// <summary>
    /// The notification access that the permissions screen asks for is granted to this service.
    /// </summary>
    [Service(Permission = "android.permission.BIND_NOTIFICATION_LISTENER_SERVICE")]
    [IntentFilter(new[] { "android.service.notification.NotificationListenerService" })]
    public class xfNNotificationListener : NotificationListenerService {
    }
}
