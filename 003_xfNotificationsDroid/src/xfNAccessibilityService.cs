using Android.AccessibilityServices;
using Android.App;
using Android.Content;
using Android.Views.Accessibility;

namespace xfNotifications.Droid {
    /// <summary>
    /// Once the user enables it, it draws the AOD over the lock screen: each time the screen turns off
    /// it starts MainActivity with the lock screen.
    /// </summary>
    [Service(Permission = "android.permission.BIND_ACCESSIBILITY_SERVICE")]
    [IntentFilter(new[] { "android.accessibilityservice.AccessibilityService" })]
    public class xfNAccessibilityService : AccessibilityService {
        protected override void OnServiceConnected() {
            base.OnServiceConnected();
            RegisterReceiver(new ScreenOffReceiver(), new IntentFilter(Intent.ActionScreenOff));
        }

        public override void OnAccessibilityEvent(AccessibilityEvent e) {
        }

        public override void OnInterrupt() {
        }

        class ScreenOffReceiver : BroadcastReceiver {
            public override void OnReceive(Context context, Intent intent) {
                context.StartActivity(new Intent(context, typeof(MainActivity)).AddFlags(ActivityFlags.NewTask).PutExtra("location", "notifications"));
            }
        }
    }
}
