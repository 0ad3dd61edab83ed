using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Provider;
using Android.Views;
using xfNotifications.Interfaces;

[assembly: Xamarin.Forms.Dependency(typeof(xfNotifications.Droid.GetServices))]
namespace xfNotifications.Droid {
    /// <summary>
    /// Reads the four permissions from Android's settings and opens the system screens that grant them;
    /// reads the active notifications' titles.
    /// </summary>
    public class GetServices : IGetServices {
        /// <summary>
        /// The application context, usable with no activity running.
        /// </summary>
        static Context Context => Android.App.Application.Context;

        public bool GetCanReadNotifications() {
            // The setting lists the enabled listener components and is null when none are enabled,
            // which gives false.
            return (Settings.Secure.GetString(Context.ContentResolver, "enabled_notification_listeners") ?? "").Contains(Context.PackageName);
        }

        public bool GetIsIgnoringBatteryOptimizations() {
            return ((PowerManager)Context.GetSystemService(Context.PowerService)).IsIgnoringBatteryOptimizations(Context.PackageName);
        }

        public bool GetCanDrawOverApps() {
            return Settings.CanDrawOverlays(Context);
        }

        public bool GetIsAccessibilityServiceEnabled() {
            return (Settings.Secure.GetString(Context.ContentResolver, Settings.Secure.EnabledAccessibilityServices) ?? "").Contains(Context.PackageName);
        }

        public string[] GetNotificationTitles() {
            // Empty when the listener isn't running. A notification without a title gives a null
            // entry.
            return xfNNotificationListener.Instance?.GetActiveNotifications()?.Select(n => n.Notification.Extras.GetCharSequence(Android.App.Notification.ExtraTitle)).ToArray() ?? new string[0];
        }

        public void RequestReadNotificationsPermission() {
            // Started from the activity, so Android needs no new-task flag, which a non-activity
            // context would require.
            MainActivity.Instance.StartActivity(new Intent(Settings.ActionNotificationListenerSettings));
        }

        public Task RequestBatteryOptimizationPermission() {
            // The package: URI names this app for the system dialog. The task completes at once,
            // before the user answers.
            MainActivity.Instance.StartActivity(new Intent(Settings.ActionRequestIgnoreBatteryOptimizations, Android.Net.Uri.Parse("package:" + Context.PackageName)));
            return Task.CompletedTask;
        }

        public Task RequestCanDrawOverAppsPermission() {
            MainActivity.Instance.StartActivity(new Intent(Settings.ActionManageOverlayPermission, Android.Net.Uri.Parse("package:" + Context.PackageName)));
            return Task.CompletedTask;
        }

        public void OpenAccessibilitySettingsScreen() {
            MainActivity.Instance.StartActivity(new Intent(Settings.ActionAccessibilitySettings));
        }

        public void SetActivityFullScreen() {
            var window = MainActivity.Instance.Window;
            window.AddFlags(WindowManagerFlags.Fullscreen);
            // Immersive sticky: the bars stay hidden and come back only briefly after a swipe from
            // the edge.
            window.DecorView.SystemUiVisibility = (StatusBarVisibility)(SystemUiFlags.Fullscreen | SystemUiFlags.HideNavigation | SystemUiFlags.ImmersiveSticky);
        }

        public void ResetActivityLayout() {
            var window = MainActivity.Instance.Window;
            window.ClearFlags(WindowManagerFlags.Fullscreen);
            window.DecorView.SystemUiVisibility = (StatusBarVisibility)SystemUiFlags.Visible;
        }
    }
}
