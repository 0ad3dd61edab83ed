/*
 * Registers a bare Android activity whose creation does only the base work and sets no layout.
 */
using Android.App;
using Android.OS;
using FFImageLoading.Forms.Platform;
using FFImageLoading.Svg.Forms;

namespace xfNotifications.Droid {
    [Activity(Label = "ActivityLight")]
    public class ActivityLight : Activity {
        protected override void OnCreate(Bundle savedInstanceState) {
            base.OnCreate(savedInstanceState);
        }
    }
}
