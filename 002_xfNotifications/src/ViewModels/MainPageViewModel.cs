/*
 * Holds the main settings screen's state. Each property setter saves its value in
 * Xamarin.Essentials Preferences under the property's name and raises PropertyChanged so bound
 * controls refresh. The constructor reads every setting back from Preferences with a default,
 * mostly through those same setters, so loading also rewrites each key. Some setters also set
 * App.IsDirty. Commands open other pages or a color popup through the current MainPage's
 * navigation stack, and the chosen color comes back through TextColor.
 */
using Rg.Plugins.Popup.Extensions;
using System;
using System.ComponentModel;
using Xamarin.Essentials;
using Xamarin.Forms;
using xfNotifications.Views;

namespace xfNotifications.ViewModels
{
    public class MainPageViewModel : INotifyPropertyChanged
    {
        private bool _isEnabled;
        private Color _textColor;
        private bool _randomPosition;
        /// <summary>
        /// Kept on the scale the UI sees, which is 100 times the stored preference; for example, 30
        /// here corresponds to 0.30 saved.
        /// </summary>
        private float _dimScreenTo;
        private bool _enableOnScreenFingerPrintImage;
        private bool _dimNotificationLight;
        private bool _dimClock;
        private bool _dimNotifications;
        private bool _hideWhenNoNotifications;
        private bool _wakeOnLift;
        private int _hideAodAfter;
        private static float _screenBrightness;

        public Command SelectTextColorCommand { get; set; }
        public Command AlignFingerprintCommand { get; set; }
        public Command CheckOrUncheckCommand { get; set; }
        public Command CustomizeNotificationLightCommand { get; set; }
        public Command CustomizeClockCommand { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public bool IsEnabled
        {
            set
            {
                _isEnabled = value;
                Preferences.Set("IsEnabled", value);
                // Only IsEnabled, TextColor, RandomPosition, DimScreenTo and
                // EnableOnScreenFingerPrintImage set this flag; the dim, hide, wake and
                // HideAodAfter setters do not.
                App.IsDirty = true;
                OnPropertyChanged();
            }
            get => _isEnabled;
        }

        public Color TextColor
        {
            set
            {
                _textColor = value;
                // Colors are saved as hex strings, and the constructor turns them back with
                // Color.FromHex.
                Preferences.Set("TextColor", value.ToHex());
                App.IsDirty = true;
                OnPropertyChanged();
            }
            get => _textColor;
        }

        public bool RandomPosition
        {
            set
            {
                _randomPosition = value;
                Preferences.Set("RandomPosition", value);
                App.IsDirty = true;
                OnPropertyChanged();
            }
            get => _randomPosition;
        }

        public float DimScreenTo
        {
            set
            {
                _dimScreenTo = value;
                // Divides by 100 before saving, so 30 is stored as 0.30; the constructor
                // multiplies by 100 when loading.
                Preferences.Set("DimScreenTo", value / 100);
                App.IsDirty = true;
                OnPropertyChanged();
            }
            get => _dimScreenTo;
        }

        public bool EnableOnScreenFingerPrintImage
        {
            set
            {
                _enableOnScreenFingerPrintImage = value;
                Preferences.Set("EnableOnScreenFingerPrintImage", value);
                App.IsDirty = true;
                OnPropertyChanged();
            }
            get => _enableOnScreenFingerPrintImage;
        }

        public bool DimNotificationLight
        {
            set
            {
                _dimNotificationLight = value;
                Preferences.Set("DimNotificationLight", value);
                OnPropertyChanged();
            }
            get => _dimNotificationLight;
        }
        
        public bool DimClock
        {
            set
            {
                _dimClock = value;
                Preferences.Set("DimClock", value);
                OnPropertyChanged();
            }
            get => _dimClock;
        }

        public bool DimNotifications
        {
            set
            {
                _dimNotifications = value;
                Preferences.Set("DimNotifications", value);
                OnPropertyChanged();
            }
            get => _dimNotifications;
        }

        public bool HideWhenNoNotifications
        {
            set
            {
                _hideWhenNoNotifications = value;
                Preferences.Set("HideWhenNoNotifications", value);

                // Turning this off also turns WakeOnLift off, since value is false here. That
                // writes WakeOnLift's preference and raises its change notification before this
                // property's own.
                if(!value)
                {
                    WakeOnLift = value;
                }

                OnPropertyChanged();
            }
            get => _hideWhenNoNotifications;
        }

        public bool WakeOnLift
        {
            set
            {
                _wakeOnLift = value;
                Preferences.Set("WakeOnLift", value);
                OnPropertyChanged();
            }
            get => _wakeOnLift;
        }

        public int HideAodAfter
        {
            set
            {
                _hideAodAfter = value;
                Preferences.Set("HideAodAfter", value);
                OnPropertyChanged();
            }
            get => _hideAodAfter;
        }

        /// <summary>
        /// Creates the commands and then restores every setting. Because most settings go through
        /// their setters, each restored value is saved again and announced to bindings.
        /// </summary>
        public MainPageViewModel()
        {
            SelectTextColorCommand = new Command(SelectTextColor);
            AlignFingerprintCommand = new Command(AlignFingerprint);
            CheckOrUncheckCommand = new Command((p) => CheckOrUncheck(p));
            CustomizeNotificationLightCommand = new Command(CustomizeNotificationLight);
            CustomizeClockCommand = new Command(CustomizeClock);

            // Sets both the App-wide flag and this property from the stored value, with a default
            // of false.
            App.IsEnabled = IsEnabled = Preferences.Get(nameof(IsEnabled), false);
            RandomPosition = Preferences.Get(nameof(RandomPosition), false);
            TextColor = Color.FromHex(Preferences.Get(nameof(TextColor), Color.WhiteSmoke.ToHex()));
            // Assigned to the field, not the property, so loading neither writes DimScreenTo back,
            // sets App.IsDirty nor raises PropertyChanged. The default 0.30 becomes 30.
            _dimScreenTo = Preferences.Get(nameof(DimScreenTo), .30f) * 100;
            DependencyService.Get<Interfaces.IBrightnessService>().SetBrightness(-1);
            DimNotificationLight = Preferences.Get(nameof(DimNotificationLight), false);
            DimClock = Preferences.Get(nameof(DimClock), true);
            DimNotifications = Preferences.Get(nameof(DimNotifications), false);
            // Loaded before WakeOnLift. When it is false, its setter writes false to the
            // WakeOnLift key, so the next line reads false in that case.
            HideWhenNoNotifications = Preferences.Get(nameof(HideWhenNoNotifications), false);
            WakeOnLift = Preferences.Get(nameof(WakeOnLift), false);
            HideAodAfter = Preferences.Get(nameof(HideAodAfter), 5);
            EnableOnScreenFingerPrintImage = Preferences.Get(nameof(EnableOnScreenFingerPrintImage), false);
        }

        private void CustomizeClock()
        {
            // PushAsync is not awaited; the page is pushed onto the navigation stack of the
            // current MainPage.
            Application.Current.MainPage.Navigation.PushAsync(new CustomizeClockPage());
        }

        private void CustomizeNotificationLight(object obj)
        {
            Application.Current.MainPage.Navigation.PushAsync(new NotificationLightSettingsPage());
        }

        /// <summary>
        /// Toggles the CheckBox passed as the command parameter. A parameter of another type makes
        /// the cast null, and the access then throws a NullReferenceException.
        /// </summary>
        private void CheckOrUncheck(object p)
        {
            (p as CheckBox).IsChecked = !(p as CheckBox).IsChecked;
        }

        private async void AlignFingerprint(object obj)
        {
            await Application.Current.MainPage.Navigation.PushAsync(new AlignFingerprintImage());
        }

        /// <summary>
        /// Opens a ColorPickerPopup seeded with the current color and waits until the popup's
        /// PopupClosedTask completes. Its result is assigned to TextColor, which saves it as hex
        /// and sets App.IsDirty.
        /// </summary>
        private async void SelectTextColor(object obj)
        {
            var popup = new ColorPickerPopup(TextColor);
            await Application.Current.MainPage.Navigation.PushPopupAsync(popup);
            var selectedColor = await popup.PopupClosedTask;
            TextColor = selectedColor;
        }
    }
}
