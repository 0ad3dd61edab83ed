/*
 * Exposes three clock switches that are read from and written straight to Xamarin.Essentials
 * Preferences under keys equal to the property names.
 */
using Xamarin.Essentials;
using Xamarin.Forms;

namespace xfNotifications.ViewModels
{
	public class CustomizeClockViewModel : BaseViewModel
    {
		private bool _isClockEnabled;
		private bool _isClock24Hour;
		private bool _isClockAnalog;

		public bool IsClockEnabled
		{
			get { return _isClockEnabled; }
			set
			{
				_isClockEnabled = value;
				Preferences.Set("IsClockEnabled", value);
				OnPropertyChanged("IsClockEnabled");
			}
		}

		public bool IsClock24Hour
		{
			get { return _isClock24Hour; }
			set
			{
				_isClock24Hour = value;
				Preferences.Set("IsClock24Hour", value);
				OnPropertyChanged("IsClock24Hour");
			}
		}

		public bool IsClockAnalog
		{
			get { return _isClockAnalog; }
			set
			{
				_isClockAnalog = value;
				Preferences.Set("IsClockAnalog", value);
				OnPropertyChanged("IsClockAnalog");
			}
		}

		/// <summary>
		/// The loaded values go through the setters, so each is written back to Preferences at
		/// once; on a first run the defaults enabled, 12-hour and digital get stored.
		/// </summary>
		public CustomizeClockViewModel()
		{
			IsClockEnabled = Preferences.Get("IsClockEnabled", true);
			IsClock24Hour = Preferences.Get("IsClock24Hour", false);
			IsClockAnalog = Preferences.Get("IsClockAnalog", false);
		}
	}
}
