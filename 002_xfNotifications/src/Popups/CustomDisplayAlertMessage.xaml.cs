/*
 * Shows an alert popup whose text and buttons come from a view model, and exposes the user's
 * choice as a task that completes with the model's Result when the popup disappears.
 */
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using xfNotifications.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace xfNotifications.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomDisplayAlertMessage : PopupPage
    {
        TaskCompletionSource<bool> _taskCompletionSource;

        /// <summary>
        /// Read only after the popup has appeared, because the source is null before that and each
        /// showing replaces it.
        /// </summary>
        public Task<bool> PopupClosedTask => _taskCompletionSource.Task;

        public CustomDisplayAlertMessage(string title, string message, string positiveText, string negativeText, string okText)
        {
            InitializeComponent();
            BindingContext = new CustomDisplayAlertMessageViewModel(title, message, positiveText, negativeText, okText);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            _taskCompletionSource = new TaskCompletionSource<bool>();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            var model = (CustomDisplayAlertMessageViewModel)BindingContext;
            // Completes the awaited task with the view model's Result at close.
            _taskCompletionSource.SetResult(model.Result);
        }
    }
}
