using xfNotifications.Interfaces;

[assembly: Xamarin.Forms.Dependency(typeof(xfNotifications.Droid.BrightnessService))]
namespace xfNotifications.Droid {
    /// <summary>
    /// Sets the window's brightness; -1 gives it back to the system.
    /// </summary>
    public class BrightnessService : IBrightnessService {
        public void SetBrightness(float brightness) {
            var window = MainActivity.Instance.Window;
            var attributes = window.Attributes;
            attributes.ScreenBrightness = brightness;
            window.Attributes = attributes;
        }
    }
}
