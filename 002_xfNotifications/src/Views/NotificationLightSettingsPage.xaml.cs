/*
 * Builds this page from its compiled XAML, then binds it to a newly created notification light
 * settings view model.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace xfNotifications.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotificationLightSettingsPage : ContentPage
    {
        public NotificationLightSettingsPage()
        {
            InitializeComponent();

            // Each page instance creates its own view model, so no binding state is shared between
            // pages.
            BindingContext = new ViewModels.NotificationLightSettingsViewModel();
        }
    }
}
