/*
 * Page that binds a MainPageViewModel and sets screen brightness through the platform
 * IBrightnessService while a slider is dragged.
 */
using System;
using Xamarin.Forms;
using xfNotifications.Interfaces;
using xfNotifications.ViewModels;

namespace xfNotifications
{
    public partial class MainPage : ContentPage
    {
        public MainPage()
        {
            InitializeComponent();

            this.BindingContext = new MainPageViewModel();
        }

        void Slider_DragCompleted(object sender, EventArgs e)
        {
            // Passes -1 to the brightness service once dragging ends.
            DependencyService.Get<IBrightnessService>().SetBrightness(-1);
        }

        void Slider_DragStarted(object sender, EventArgs e)
        {
            // Uses the slider value read when the drag starts, divided by 100, so a value of 50
            // becomes 0.5.
            DependencyService.Get<IBrightnessService>().SetBrightness((float)(sender as Slider).Value / 100.0f);
        }
    }
}
