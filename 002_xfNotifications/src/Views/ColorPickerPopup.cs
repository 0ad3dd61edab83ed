using System.Threading.Tasks;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace xfNotifications.Views
{
    /// <summary>
    /// Red, green and blue sliders over a preview of the colour; PopupClosedTask gives the colour
    /// shown when the popup closes.
    /// </summary>
    public class ColorPickerPopup : PopupPage
    {
        TaskCompletionSource<Color> _taskCompletionSource;
        readonly BoxView _preview;
        readonly Slider _red;
        readonly Slider _green;
        readonly Slider _blue;

        public Task<Color> PopupClosedTask => _taskCompletionSource.Task;

        public ColorPickerPopup(Color color)
        {
            // The preview holds the picked colour, and OnDisappearing returns whatever it shows at
            // that moment.
            _preview = new BoxView { Color = color, CornerRadius = 100, HeightRequest = 60, WidthRequest = 60, HorizontalOptions = LayoutOptions.Center };
            _red = NewSlider(color.R, Color.Red);
            _green = NewSlider(color.G, Color.Green);
            _blue = NewSlider(color.B, Color.Blue);
            var done = new Button { Text = "Done" };
            done.Clicked += async (s, e) => await Navigation.PopPopupAsync();

            Content = new Frame
            {
                BackgroundColor = Color.Black,
                CornerRadius = 30,
                VerticalOptions = LayoutOptions.Center,
                Content = new StackLayout { Children = { _preview, new Label { Text = "Red" }, _red, new Label { Text = "Green" }, _green, new Label { Text = "Blue" }, _blue, done } }
            };
        }

        Slider NewSlider(double value, Color color)
        {
            // Forms colour parts run from 0 to 1 and the sliders from 0 to 255, so a red of 0.5
            // starts the slider at 127.5.
            var slider = new Slider(0, 255, value * 255) { MinimumTrackColor = color, ThumbColor = color };
            // Any slider rebuilds the whole colour from all three, scaled back: a green of 128
            // gives 128/255, about 0.502.
            slider.ValueChanged += (s, e) => _preview.Color = Color.FromRgb(_red.Value / 255, _green.Value / 255, _blue.Value / 255);
            return slider;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // A new source is made on each appearance. PopupClosedTask read before then throws,
            // because the source is still null.
            _taskCompletionSource = new TaskCompletionSource<Color>();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            _taskCompletionSource.SetResult(_preview.Color);
        }
    }
}
