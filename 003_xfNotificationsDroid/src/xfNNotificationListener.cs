using Android.App;
using Android.Content;
using Android.Service.Notification;
using Xamarin.Forms;

namespace xfNotifications.Droid {
    /// <summary>
    /// The notification access that the permissions screen asks for is granted to this service. Once Android
    /// connects it, the app reads the active notifications through it, and it tells the lock screen when one
    /// is posted or removed.
    /// </summary>
    [Service(Permission = "android.permission.BIND_NOTIFICATION_LISTENER_SERVICE")]
    [IntentFilter(new[] { "android.service.notification.NotificationListenerService" })]
    public class xfNNotificationListener : NotificationListenerService {
        public static xfNNotificationListener Instance;

        public override void OnListenerConnected() {
            base.OnListenerConnected();
            Instance = this;
        }

        public override void OnNotificationPosted(StatusBarNotification sbn) {
            MessagingCenter.Send<object>(this, "UpdateNotifications");
        }

        public override void OnNotificationRemoved(StatusBarNotification sbn) {
            MessagingCenter.Send<object>(this, "UpdateNotifications");
        }
    }
}
