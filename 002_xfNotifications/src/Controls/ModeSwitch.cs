using Xamarin.Forms;

namespace xfNotifications.Controls
{
    /// <summary>
    /// A switch whose track and thumb take tint colours.
    /// </summary>
    public class ModeSwitch : Switch
    {
        /// <summary>
        /// Both tints stay Color.Default until XAML, a style or a binding sets them. This class
        /// only stores the values and draws nothing.
        /// </summary>
        public static readonly BindableProperty BackgroundTintColorProperty = BindableProperty.Create(nameof(BackgroundTintColor), typeof(Color), typeof(ModeSwitch), Color.Default);
        public static readonly BindableProperty ThumbTintColorProperty = BindableProperty.Create(nameof(ThumbTintColor), typeof(Color), typeof(ModeSwitch), Color.Default);

        public Color BackgroundTintColor
        {
            get => (Color)GetValue(BackgroundTintColorProperty);
            set => SetValue(BackgroundTintColorProperty, value);
        }

        public Color ThumbTintColor
        {
            get => (Color)GetValue(ThumbTintColorProperty);
            set => SetValue(ThumbTintColorProperty, value);
        }
    }
}
