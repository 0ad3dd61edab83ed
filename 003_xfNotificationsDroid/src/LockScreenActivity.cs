/*
 * Shows the lock screen by inflating a native layout and hosting a Xamarin.Forms page in its
 * container as an AndroidX fragment. OnCreate sets the content view first so the container exists,
 * then initializes Essentials and Forms, and only then converts the page and adds it.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using AndroidX.Fragment.App;
using FFImageLoading.Forms.Platform;
using FFImageLoading.Svg.Forms;
using Sharpnado.CollectionView;
using Xamarin.Essentials;
using Xamarin.Forms.Platform.Android;


namespace xfNotifications.Droid {
    /// <summary>
    /// The listed configuration changes keep the activity alive through rotation rather than
    /// recreating it, and AdjustResize shrinks the window when the soft keyboard opens.
    /// </summary>
    [Activity(Label = "LockScreenActivity", MainLauncher = false, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation, WindowSoftInputMode = SoftInput.AdjustResize)]
    public class LockScreenActivity : FormsAppCompatActivity {
        public static LockScreenActivity Instance;
        public View _view;
        protected override void OnCreate(Bundle savedInstanceState) {
            base.OnCreate(savedInstanceState);
            CachedImageRenderer.Init(true);
            var type = typeof(SvgCachedImage);
            LayoutInflater inflater = LayoutInflater.From(ApplicationContext);
            _view = inflater.Inflate(Resource.Layout.layout_act_lock_screen, null);
            SetContentView(_view);
            // Stays -1 when the platform defines no status bar dimension, because GetIdentifier
            // returns 0 for an unknown name.
            int statusBarHeight = -1;
            int statusBarHeightId = Resources.GetIdentifier("status_bar_height", "dimen", "android");
            if(statusBarHeightId > 0) {
                statusBarHeight = Resources.GetDimensionPixelSize(statusBarHeightId);
            }
            int navigationBarHeightId = Resources.GetIdentifier("navigation_bar_height", "dimen", "android");
            int navigationBarHeight = Resources.GetDimensionPixelSize(navigationBarHeightId);

            Xamarin.Essentials.Platform.Init(this, savedInstanceState);
            Xamarin.Forms.Forms.Init(this, savedInstanceState);
            // CreateSupportFragment needs Forms to be initialized already, so this step must
            // follow the Init calls above.
            AndroidX.Fragment.App.Fragment fragment = Statics.nls.CreateSupportFragment(this);
            AndroidX.Fragment.App.FragmentManager fm = this.GetFragmentManager();
            // Commit only schedules the transaction, so the fragment is attached after OnCreate
            // returns.
            fm.BeginTransaction().Add(Resource.Id.lock_screen_container, fragment).Commit();
        }
        protected override void OnPostCreate(Bundle savedInstanceState) {
            base.OnPostCreate(savedInstanceState);
        }
    }
}
