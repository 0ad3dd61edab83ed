using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using xfNotifications.ViewModels;
using Xamarin.Forms.Xaml;

namespace xfNotifications.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomDisplayAlertPopup : PopupPage
    {
        TaskCompletionSource<bool> _taskCompletionSource;

        /// <summary>
        /// Read only after the popup has appeared; completes when it closes.
        /// </summary>
        public Task<bool> PopupClosedTask => _taskCompletionSource.Task;

        public CustomDisplayAlertPopup(string title, string message)
        {
            InitializeComponent();
            BindingContext = new CustomDisplayAlertPopupViewModel(title, message);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // A new source is made on each appearance, so a popup shown again gives a new task.
            // Reading PopupClosedTask before the first appearance throws.
            _taskCompletionSource = new TaskCompletionSource<bool>();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Always true: the result only says that the popup closed.
            _taskCompletionSource.SetResult(true);
        }
    }
}
