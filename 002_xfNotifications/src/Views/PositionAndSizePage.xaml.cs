/*
 * Xamarin.Forms page that hands its XAML animation view to a view model and broadcasts a request
 * to show the OS navigation bar when the page leaves the screen.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using xfNotifications.ViewModels;

namespace xfNotifications.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PositionAndSizePage : ContentPage
    {
        public PositionAndSizePage()
        {
            InitializeComponent();

            // Must follow InitializeComponent, which assigns the XAML-named animationView field.
            BindingContext = new PositionAndSizeViewModel(animationView);
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            // Casting to object makes the sender type object, so only subscribers registered for
            // object senders receive this message.
            MessagingCenter.Send(this as object, "ShowOsNavigationBar");
        }
    }
}
