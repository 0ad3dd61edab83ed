/*
 * Checks and requests the Android permissions the app needs: notification access, exemption from
 * battery optimization, drawing over other apps, and the accessibility service. State comes from
 * the platform IGetServices implementation, and each request command acts only when its permission
 * is missing. An "UpdateSettings" message sent with the string subscriber re-reads all four flags.
 * Continue re-checks them and either replaces the main page or shows a popup asking for the
 * remaining grants.
 */
using System;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using xfNotifications.Interfaces;
using xfNotifications.Popups;

namespace xfNotifications.ViewModels
{
	public class SettingsViewModel : BaseViewModel
    {
		private bool _isNotificationAccessEnabled;
		private bool _isBatteryOptimizationDisabled;
		private bool _isDrawOverAppsEnabled;
		private bool _isAccessibilityServiceEnabled;

		public bool IsNotificationAccessEnabled
		{
			get { return _isNotificationAccessEnabled; }
			set
			{
				_isNotificationAccessEnabled = value;
				OnPropertyChanged("IsNotificationAccessEnabled");
			}
		}

		public bool IsBatteryOptimizationDisabled
		{
			get { return _isBatteryOptimizationDisabled; }
			set
			{
				_isBatteryOptimizationDisabled = value;
				OnPropertyChanged("IsBatteryOptimizationDisabled");
			}
		}

		public bool IsDrawOverAppsEnabled
		{
			get { return _isDrawOverAppsEnabled; }
			set
			{
				_isDrawOverAppsEnabled = value;
				OnPropertyChanged("IsDrawOverAppsEnabled");
			}
		}


		public bool IsAccessibilityServiceEnabled
		{
			get { return _isAccessibilityServiceEnabled; }
			set
			{
				_isAccessibilityServiceEnabled = value;
				OnPropertyChanged("IsAccessibilityServiceEnabled");
			}
		}

		public Command EnableNotificationAccessCommand { get; set; }
        public Command DisableBatteryOptimizationCommand { get; set; }
        public Command EnableDrawOverAppsCommand { get; set; }
        public Command OpenAccessibilitySettingsScreenCommand { get; set; }
        public Command ContinueCommand { get; set; }

		/// <summary>
		/// Resolved once when the instance is built and shared by every method except
		/// DisableBatteryOptimization.
		/// </summary>
		private IGetServices _getServices = DependencyService.Get<IGetServices>();

		public SettingsViewModel()
        {
			// Removing an earlier subscription with the same key first means a new instance does
			// not add a second handler to an older one.
			MessagingCenter.Unsubscribe<string>("UpdateSettings", "UpdateBatteryOptimization");
			MessagingCenter.Subscribe<string>("UpdateSettings", "UpdateBatteryOptimization", HandleUpdateSettings);

			// ====== COMMANDS ======
			EnableNotificationAccessCommand = new Command(EnableNotificationAccess);
			DisableBatteryOptimizationCommand = new Command(async (o) => await DisableBatteryOptimization(o));
			EnableDrawOverAppsCommand = new Command(EnableDrawOverApps);
			OpenAccessibilitySettingsScreenCommand = new Command(OpenAccessibilitySettingsScreen);
			ContinueCommand = new Command(Continue);


			IsNotificationAccessEnabled = _getServices.GetCanReadNotifications();
			IsBatteryOptimizationDisabled = _getServices.GetIsIgnoringBatteryOptimizations();
			IsDrawOverAppsEnabled = _getServices.GetCanDrawOverApps();
			IsAccessibilityServiceEnabled = _getServices.GetIsAccessibilityServiceEnabled();
		}

		/// <summary>
		/// Runs only when the instance is garbage-collected, so the subscription can outlive the
		/// page until then.
		/// </summary>
		~SettingsViewModel()
		{
			MessagingCenter.Unsubscribe<string>("UpdateSettings", "UpdateBatteryOptimization");
		}

		/// <summary>
		/// The consent popup appears only while the service is off; approving opens the system
		/// settings, and denying shows a second popup with only an OK caption.
		/// </summary>
		private async void OpenAccessibilitySettingsScreen()
		{
			if(!_getServices.GetIsAccessibilityServiceEnabled())
			{
				var alert = new CustomDisplayAlertMessage("Smart AOD Acessibility Service Consent", "To draw over the lock screen Smart AOD requires full permissions to use the Accessibility features of Android.\n\nWe only use this to draw over the lock screen to show the AOD screen.", "Approve", "Deny", null);
                await Application.Current.MainPage.Navigation.PushPopupAsync(alert);
                // PopupClosedTask yields the user's choice, true for Approve, once the popup is
                // dismissed.
                if(await alert.PopupClosedTask)
				{
					_getServices.OpenAccessibilitySettingsScreen();
				}
				else
				{
					var alertError = new CustomDisplayAlertMessage("Smart AOD Acessibility Service Consent", "Smart AOD required full permissions to use the Accessibility features of Android.\n\nWe only use this to draw over the lock screen to show the AOD screen.\n\nWe cannot continue if permission is not approved.", null, null, "OK");
					await Application.Current.MainPage.Navigation.PushPopupAsync(alertError);
				}
			}
		}

		private async void EnableDrawOverApps()
		{
			if(!_getServices.GetCanDrawOverApps())
			{
				await _getServices.RequestCanDrawOverAppsPermission();
			}
		}

		private void EnableNotificationAccess(object obj)
		{
			if(!_getServices.GetCanReadNotifications())
			{
                _getServices.RequestReadNotificationsPermission();
			}
		}

        /// <summary>
        /// Resolves IGetServices again instead of using the shared field, and requests the
        /// exemption only when optimization is still active.
        /// </summary>
        private async Task DisableBatteryOptimization(object obj)
		{
			var getServices = DependencyService.Get<IGetServices>();

			if (!getServices.GetIsIgnoringBatteryOptimizations())
			{
				await getServices.RequestBatteryOptimizationPermission();
			}
		}

		/// <summary>
		/// The message payload is ignored; any message triggers a full re-check.
		/// </summary>
		private void HandleUpdateSettings(string obj)
		{
			UpdatePermissions();
		}

		/// <summary>
		/// Every flag is re-read from the platform, so the bound switches reflect changes made in
		/// the system settings screens.
		/// </summary>
		private void UpdatePermissions()
		{
			IsBatteryOptimizationDisabled = _getServices.GetIsIgnoringBatteryOptimizations();
			IsNotificationAccessEnabled = _getServices.GetCanReadNotifications();
			IsDrawOverAppsEnabled = _getServices.GetCanDrawOverApps();
			IsAccessibilityServiceEnabled = _getServices.GetIsAccessibilityServiceEnabled();
		}

		/// <summary>
		/// Flags are refreshed before the check so a grant made outside the app counts. Only with
		/// all four granted is MainPage replaced by a NavigationPage rooted at a new MainPage.
		/// </summary>
		private async void Continue()
		{
			UpdatePermissions();

			if(IsBatteryOptimizationDisabled && IsNotificationAccessEnabled && IsDrawOverAppsEnabled && IsAccessibilityServiceEnabled)
			{
				Application.Current.MainPage = new NavigationPage(new MainPage());
			}
			else
			{
				var alert = new CustomDisplayAlertPopup("", "Please make sure all permissions have been granted.");
				await Application.Current.MainPage.Navigation.PushPopupAsync(alert);
				await alert.PopupClosedTask;
			}
		}
	}
}
