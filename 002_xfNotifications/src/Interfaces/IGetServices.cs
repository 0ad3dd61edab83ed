using System.Threading.Tasks;

namespace xfNotifications.Interfaces
{
    /// <summary>
    /// The platform's permission checks and settings screens, the active notifications, and the activity's layout.
    /// </summary>
    public interface IGetServices
    {
        bool GetCanReadNotifications();
        bool GetIsIgnoringBatteryOptimizations();
        bool GetCanDrawOverApps();
        bool GetIsAccessibilityServiceEnabled();
        string[] GetNotificationTitles();
        void RequestReadNotificationsPermission();
        Task RequestBatteryOptimizationPermission();
        Task RequestCanDrawOverAppsPermission();
        void OpenAccessibilitySettingsScreen();
        void SetActivityFullScreen();
        void ResetActivityLayout();
    }
}
