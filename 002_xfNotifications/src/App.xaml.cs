using Xamarin.Forms;
using Xamarin.Essentials;
using xfNotifications.Interfaces;

namespace xfNotifications
{
    public partial class App : Application
    {
        public App(string location)
        {
            InitializeComponent();

            // Stays false until a value has been stored.
            IsEnabled = Preferences.Get("IsEnabled", false);

            // Runs before any page below is created.
            Sharpnado.CollectionView.Initializer.Initialize(true, false);
            // Any other non-empty location leaves MainPage unset.
            if (location == "notifications")
            {
                MainPage = new NotificationLockScreen();
            }

            else if (string.IsNullOrEmpty(location))
            {
              var gs = DependencyService.Get<IGetServices>();

              MainPage = new NavigationPage(new MainPage());

              // If any one of the four permission checks fails, the settings page replaces the
              // navigation page, so the user lands there instead of the main page.
              if (!gs.GetCanReadNotifications() || !gs.GetIsIgnoringBatteryOptimizations() || !gs.GetCanDrawOverApps()
                || !gs.GetIsAccessibilityServiceEnabled())
                MainPage = new SettingsPage();
            }

            else if (location == "startup")
            {
                MainPage = new Page();
            }

        }

        public static bool IsEnabled { get; set; }
        public static int ScreenWidth { get; set; }
        public static int ScreenHeight { get; set; }

        public static bool IsDirty { get; set; }

        protected override void OnStart()
        {
        }

        protected override void OnSleep()
        {
            // Handle when your app sleeps
        }

        protected override void OnResume()
        {
            // Handle when your app resumes
        }
    }
}
