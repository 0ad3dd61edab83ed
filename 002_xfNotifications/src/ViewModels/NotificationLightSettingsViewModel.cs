/*
 * Drives the notification-light settings screen: the light and charging colors, an on/off switch,
 * and the choice of one animation style from a fixed list. Colors and the switch are loaded from
 * Preferences in the constructor and saved by their setters, and the color setters also set
 * App.IsDirty. Styles are built once, with the stored style marked selected, and a selection moves
 * the flag and saves the filename. Color commands open a picker popup and await its result, and
 * the position command pushes a modal page after sending a message.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Lottie.Forms;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using xfNotifications.Database.Models;
using xfNotifications.Views;

namespace xfNotifications.ViewModels
{
	public class NotificationLightSettingsViewModel : BaseViewModel
    {

        private Color _lightColor;
        private Color _chargingLightColor;
        private bool _isNotificationLightEnabled;
        private ObservableCollection<NotificationLightStyleModel> _notificationLightStyles;

        public Command SelectLightColorCommand { get; set; }
        public Command SelectChargingLightColorCommand { get; set; }
        public Command PositionAndSizeCommand { get; set;}
        public Command SelectStyleCommand { get; set; }

        /// <summary>
        /// Stored as a hex string, since Preferences holds strings rather than Color values.
        /// </summary>
        public Color LightColor 
        { 
            get => _lightColor; 
            set 
            {
                _lightColor = value;
                Preferences.Set("LightColor", value.ToHex());
                App.IsDirty = true;
                OnPropertyChanged("LightColor");
            }
        }

        public Color ChargingLightColor
        {
            get => _chargingLightColor;
            set
            {
                _chargingLightColor = value;
                Preferences.Set("ChargingLightColor", value.ToHex());
                App.IsDirty = true;
                OnPropertyChanged("ChargingLightColor");
            }
        }

        /// <summary>
        /// Unlike the two color setters, this one leaves App.IsDirty untouched.
        /// </summary>
        public bool IsNotificationLightEnabled
        {
            get => _isNotificationLightEnabled;
            set
            {
                _isNotificationLightEnabled = value;
                Preferences.Set("IsNotificationLightEnabled", value);
                OnPropertyChanged("IsNotificationLightEnabled");
            }
        }

        public ObservableCollection<NotificationLightStyleModel> NotificationLightStyles
        {
            get => _notificationLightStyles;
            set
            {
                _notificationLightStyles = value;
                OnPropertyChanged("NotificationLightStyles");
            }
        }


        /// <summary>
        /// Styles are loaded first so NotificationLightStyles is already filled when the view binds
        /// to it.
        /// </summary>
        public NotificationLightSettingsViewModel()
        {
            LoadNotificationStyles();

            SelectLightColorCommand = new Command(SelectLightColor);
            SelectChargingLightColorCommand = new Command(SelectChargingLightColor);
            PositionAndSizeCommand = new Command(PositionAndSize);
            SelectStyleCommand = new Command((p) => SelectStyle(p));

            // Load current user data
            var lightColor = Preferences.Get("LightColor", null) ?? "#ffffff";
            // Writing the backing fields instead of the properties keeps loading from saving the
            // same values back or setting App.IsDirty.
            _lightColor = Color.FromHex(lightColor);

            // With nothing stored, red's hex form is the default, so a first load yields
            // Color.Red.
            _chargingLightColor = Color.FromHex(Preferences.Get("ChargingLightColor", Color.Red.ToHex()));
            _isNotificationLightEnabled = Preferences.Get("IsNotificationLightEnabled", true);
        }

        private void SelectStyle(object p)
        {
            var selectedLightStyle = p as NotificationLightStyleModel;

            if(selectedLightStyle == null && p is AnimationView)
            {
                selectedLightStyle = (p as AnimationView).BindingContext as NotificationLightStyleModel;
            }
            
            // Every style is cleared first so exactly one entry carries IsSelected afterwards;
            // ForEach here is the Xamarin.Forms.Internals extension.
            NotificationLightStyles.ForEach(s => s.IsSelected = false);
            selectedLightStyle.IsSelected = true;
            // The filename is the stored key, matched again in LoadNotificationStyles and read by
            // PositionAndSizeViewModel.
            Preferences.Set("NotificationLightStyle", selectedLightStyle.Filename);
        }

        /// <summary>
        /// Builds 14 style entries whose Filename values are the Lottie animation paths.
        /// </summary>
        private void LoadNotificationStyles()
        {
            List<NotificationLightStyleModel> notificationStyles = new List<NotificationLightStyleModel>
            {
                new NotificationLightStyleModel { Filename = "NotificationLightStyles/notification_circle_default.json" },
                new NotificationLightStyleModel { Filename = "NotificationLightStyles/notification_circle.json" },
                new NotificationLightStyleModel { Filename = "NotificationLightStyles/notification_circle_floating.json" },
                new NotificationLightStyleModel { Filename = "NotificationLightStyles/notification_circle_lines_1.json" },
                new NotificationLightStyleModel { Filename = "NotificationLightStyles/notification_circle_lines_2.json" },
                new NotificationLightStyleModel { Filename = "NotificationLightStyles/notification_circle_outer_ring_pulse.json" },
                new NotificationLightStyleModel { Filename = "NotificationLightStyles/notification_circle_pulse_1.json" },
                new NotificationLightStyleModel { Filename = "NotificationLightStyles/notification_circle_pulse_2.json" },
                new NotificationLightStyleModel { Filename = "NotificationLightStyles/notification_circle_pulse_3.json" },
                new NotificationLightStyleModel { Filename = "NotificationLightStyles/notification_circle_rings.json" },
                new NotificationLightStyleModel { Filename = "NotificationLightStyles/notification_circle_rotate_1.json" },
                new NotificationLightStyleModel { Filename = "NotificationLightStyles/notification_circle_rotate_2.json" },
                new NotificationLightStyleModel { Filename = "NotificationLightStyles/notification_circle_rotate_3.json" },
                new NotificationLightStyleModel { Filename = "NotificationLightStyles/notification_circle_waves.json" },
            };


                var selectedStyle = Preferences.Get("NotificationLightStyle", "NotificationLightStyles/notification_circle_default.json");
                // Both sides are lowercased, so the match ignores case; First throws if the stored
                // filename matches none of the 14 entries.
                notificationStyles.First(s => s.Filename.ToLower() == selectedStyle.ToLower()).IsSelected = true;
            

            // Assigned through the setter so the binding is notified of the new collection.
            NotificationLightStyles = new ObservableCollection<NotificationLightStyleModel>(notificationStyles);
        }

        /// <summary>
        /// The HideOsNavigationBar message is sent before the modal page is pushed; the command
        /// parameter is ignored.
        /// </summary>
        private async void PositionAndSize(object obj)
        {
            MessagingCenter.Send<object>(this, "HideOsNavigationBar");
            await Application.Current.MainPage.Navigation.PushModalAsync(new PositionAndSizePage());
        }

        /// <summary>
        /// The picker starts at the current color; awaiting PopupClosedTask waits until the popup
        /// closes, and assigning through the setter saves the hex value and sets App.IsDirty.
        /// </summary>
        private async void SelectLightColor()
        {
            ColorPickerPopup popup = new ColorPickerPopup(LightColor);
            await Application.Current.MainPage.Navigation.PushPopupAsync(popup);
            var newLightColor = await popup.PopupClosedTask;
            LightColor = newLightColor;
        }

        /// <summary>
        /// Same flow as SelectLightColor, applied to ChargingLightColor and its preference key.
        /// </summary>
        private async void SelectChargingLightColor()
        {
            ColorPickerPopup popup = new ColorPickerPopup(ChargingLightColor);
            await Application.Current.MainPage.Navigation.PushPopupAsync(popup);
            var newLightColor = await popup.PopupClosedTask;
            ChargingLightColor = newLightColor;
        }
    }
}
