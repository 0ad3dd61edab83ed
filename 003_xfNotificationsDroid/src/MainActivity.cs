using Android.App;
using Android.Content.PM;
using Android.Hardware;
using Android.OS;
using Android.Views;
using FFImageLoading.Forms.Platform;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace xfNotifications.Droid {
    [Activity(Label = "xfNotifications", MainLauncher = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class MainActivity : FormsAppCompatActivity {
        public static MainActivity Instance;

        /// <summary>
        /// The intent's "location" extra picks the app's first page: none for the settings,
        /// "notifications" for the lock screen, "startup" for a blank page.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState) {
            base.OnCreate(savedInstanceState);
            Instance = this;
            Xamarin.Essentials.Platform.Init(this, savedInstanceState);
            Xamarin.Forms.Forms.Init(this, savedInstanceState);
            CachedImageRenderer.Init(true);

            // The navigation bar is hidden while the light's position and size are set.
            MessagingCenter.Subscribe<object>(this, "HideOsNavigationBar", s => Window.DecorView.SystemUiVisibility = (StatusBarVisibility)(SystemUiFlags.HideNavigation | SystemUiFlags.ImmersiveSticky));
            MessagingCenter.Subscribe<object>(this, "ShowOsNavigationBar", s => Window.DecorView.SystemUiVisibility = (StatusBarVisibility)SystemUiFlags.Visible);

            var location = Intent.GetStringExtra("location");
            LoadApplication(new App(location));

            // Lifting the phone closes the lock screen.
            if (location == "notifications" && Preferences.Get("WakeOnLift", false)) {
                var sensorManager = (SensorManager)GetSystemService(SensorService);
                sensorManager.RequestTriggerSensor(new xfNTriggerEvent(), sensorManager.GetDefaultSensor(SensorType.SignificantMotion));
            }
        }

        protected override void OnResume() {
            base.OnResume();
            // Back from a system settings screen, the permissions are read again.
            MessagingCenter.Send(nameof(MainActivity), "UpdateBatteryOptimization");
        }

        public override void OnBackPressed() {
            Rg.Plugins.Popup.Popup.SendBackPressed(base.OnBackPressed);
        }
    }
}
