using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using xfNotifications.ViewModels;

namespace xfNotifications
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsPage : ContentPage
    {
        public SettingsPage()
        {
            InitializeComponent();
            // Each page instance gets a view model of its own.
            BindingContext = new SettingsViewModel();
        }
    }
}
