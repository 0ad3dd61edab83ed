/*
 * Xamarin.Forms view whose XAML markup is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace xfNotifications.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotificationLightControl : ContentView
    {
        public NotificationLightControl()
        {
            // Builds the XAML-defined content; without it the view stays empty.
            InitializeComponent();
        }
    }
}
