/*
 * Shows a Xamarin.Forms page, compiled from XAML, whose bindings resolve against a newly created
 * CustomizeClockViewModel.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using xfNotifications.ViewModels;

namespace xfNotifications.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomizeClockPage : ContentPage
    {
        public CustomizeClockPage()
        {
            InitializeComponent();
            // Each page instance creates its own view model, so separate instances do not share
            // clock settings.
            BindingContext = new CustomizeClockViewModel();
        }
    }
}
