using System;
using FFImageLoading.Svg.Forms;
using Lottie.Forms;
using Xamarin.Essentials;
using Xamarin.Forms;
using xfNotifications.Interfaces;

namespace xfNotifications
{
    /// <summary>
    /// The AOD screen: the clock with the phone's notifications under it, the notification light and
    /// the fingerprint image, each as the saved settings chose.
    /// </summary>
    public class NotificationLockScreen : ContentPage
    {
        readonly Label _digitalClock;
        readonly string _timeFormat = Preferences.Get("IsClock24Hour", false) ? "HH:mm" : "h:mm tt";
        readonly BoxView _hourHand;
        readonly BoxView _minuteHand;
        readonly StackLayout _notifications;
        readonly Color _textColor = Color.FromHex(Preferences.Get("TextColor", Color.WhiteSmoke.ToHex()));
        readonly bool _hideWhenNoNotifications = Preferences.Get("HideWhenNoNotifications", false);
        readonly int _hideAodAfter = Preferences.Get("HideAodAfter", 5);
        DateTime _hideAt;
        bool _isShown;

        public NotificationLockScreen()
        {
            BackgroundColor = Color.Black;
            var layout = new AbsoluteLayout();
            // The brightness applies only to the components checked for it on the configuration page.
            var dimScreenTo = Preferences.Get("DimScreenTo", .30f);
            var clockAndNotifications = new StackLayout();

            if (Preferences.Get("IsClockEnabled", true))
            {
                View clock;
                if (Preferences.Get("IsClockAnalog", false))
                {
                    // A round face with the hands turning about its centre, the bottom of each hand.
                    var face = new AbsoluteLayout();
                    face.Children.Add(new Frame { BorderColor = _textColor, BackgroundColor = Color.Transparent, CornerRadius = 100, HasShadow = false, Padding = 0, WidthRequest = 200, HeightRequest = 200 }, Point.Zero);
                    face.Children.Add(_hourHand = new BoxView { Color = _textColor, WidthRequest = 6, HeightRequest = 55, AnchorY = 1 }, new Point(97, 45));
                    face.Children.Add(_minuteHand = new BoxView { Color = _textColor, WidthRequest = 4, HeightRequest = 80, AnchorY = 1 }, new Point(98, 20));
                    clock = face;
                }
                else
                    clock = _digitalClock = new Label { FontSize = 48, TextColor = _textColor };
                clock.Opacity = Preferences.Get("DimClock", true) ? dimScreenTo : 1;
                ShowTime();
                clockAndNotifications.Children.Add(clock);
            }

            _notifications = new StackLayout { Opacity = Preferences.Get("DimNotifications", false) ? dimScreenTo : 1 };
            clockAndNotifications.Children.Add(_notifications);
            // Proportional positions keep the whole clock and its notifications on the screen, a random one too.
            var random = new Random();
            var position = Preferences.Get("RandomPosition", false) ? new Point(random.NextDouble(), random.NextDouble()) : new Point(0.5, 0.3);
            layout.Children.Add(clockAndNotifications, new Rectangle(position, new Size(-1, -1)), AbsoluteLayoutFlags.PositionProportional);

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
                    TranslationY = Preferences.Get("SliderVerticalValue", 55) - 50,
                    Opacity = Preferences.Get("DimNotificationLight", false) ? dimScreenTo : 1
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

        /// <summary>
        /// The digital time, in the 24-hour form if chosen, or the hands' angles; the minute hand
        /// moves on with the seconds as on a real face.
        /// </summary>
        void ShowTime()
        {
            var now = DateTime.Now;
            if (_digitalClock != null)
                _digitalClock.Text = now.ToString(_timeFormat);
            if (_hourHand != null)
            {
                _hourHand.Rotation = now.Hour % 12 * 30 + now.Minute / 2.0;
                _minuteHand.Rotation = now.Minute * 6 + now.Second / 10.0;
            }
        }

        /// <summary>
        /// The title of each active notification; the time to hide starts again when they change.
        /// </summary>
        void ShowNotifications()
        {
            _notifications.Children.Clear();
            foreach (var title in DependencyService.Get<IGetServices>().GetNotificationTitles())
                _notifications.Children.Add(new Label { Text = title, TextColor = _textColor });
            _hideAt = DateTime.Now.AddSeconds(_hideAodAfter);
            HideWhenNoNotifications();
        }

        // With "Only show when there are notifications" on, the content hides once there have been none
        // for "Hide AOD After" seconds, and shows again when one comes.
        void HideWhenNoNotifications()
        {
            Content.IsVisible = !_hideWhenNoNotifications || _notifications.Children.Count > 0 || DateTime.Now < _hideAt;
        }

        // The time and the notifications are kept current while the lock screen is shown.
        protected override void OnAppearing()
        {
            base.OnAppearing();
            _isShown = true;
            MessagingCenter.Subscribe<object>(this, "UpdateNotifications", s => ShowNotifications());
            ShowNotifications();
            Device.StartTimer(TimeSpan.FromSeconds(1), () =>
            {
                ShowTime();
                HideWhenNoNotifications();
                return _isShown;
            });
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            _isShown = false;
            MessagingCenter.Unsubscribe<object>(this, "UpdateNotifications");
        }
    }
}
