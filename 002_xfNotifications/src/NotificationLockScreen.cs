using System;
using FFImageLoading.Svg.Forms;
using Lottie.Forms;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace xfNotifications
{
    /// <summary>
    /// The AOD screen: the clock, the notification light and the fingerprint image, each as the
    /// saved settings chose.
    /// </summary>
    public class NotificationLockScreen : ContentPage
    {
        public NotificationLockScreen()
        {
            BackgroundColor = Color.Black;
            var layout = new AbsoluteLayout();

            if (Preferences.Get("IsClockEnabled", true))
            {
                var clock = new Label { Text = DateTime.Now.ToString("t"), FontSize = 48, TextColor = Color.FromHex(Preferences.Get("TextColor", Color.WhiteSmoke.ToHex())) };
                layout.Children.Add(clock, new Rectangle(0.5, 0.3, -1, -1), AbsoluteLayoutFlags.PositionProportional);
            }

            // The light is placed as on the position and size page: the vertical slider value less 50.
            if (Preferences.Get("IsEnabled", false) && Preferences.Get("IsNotificationLightEnabled", true))
            {
                var size = Preferences.Get("NotificationLightSize", 35);
                layout.Children.Add(new AnimationView
                {
                    Animation = Preferences.Get("NotificationLightStyle", "NotificationLightStyles/notification_circle_default.json"),
                    AnimationSource = AnimationSource.AssetOrBundle,
                    RepeatMode = RepeatMode.Reverse,
                    WidthRequest = size,
                    HeightRequest = size,
                    TranslationX = Preferences.Get("HorizontalPosition", 10),
                    TranslationY = Preferences.Get("SliderVerticalValue", 55) - 50
                });
            }

            if (Preferences.Get("EnableOnScreenFingerPrintImage", false))
            {
                var fingerprint = new SvgCachedImage
                {
                    Source = "resource://xfNotifications.Images.fingerprint.svg",
                    HeightRequest = 50,
                    TranslationX = Preferences.Get("FingerprintX", 0d),
                    TranslationY = Preferences.Get("FingerprintY", 0d)
                };
                layout.Children.Add(fingerprint, new Rectangle(0.5, 0.5, -1, -1), AbsoluteLayoutFlags.PositionProportional);
            }

            Content = layout;
        }
    }
}
