/*
 * Holds the position and size of the notification light while the user adjusts them on a modal
 * page. Starting values and slider ranges come from Preferences and the main page's size in the
 * constructor. Moving the vertical slider also derives VerticalPosition, and Done saves the slider
 * values and closes the modal.
 */
using System;
using Lottie.Forms;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace xfNotifications.ViewModels
{
	public class PositionAndSizeViewModel : BaseViewModel
    {
		private int _sliderMaxVertical;
		private int _sliderMinVertical;
		private int _sliderMax;
		private int _horizontalPosition;
		private int _sliderVerticalValue;
		private int _verticalPosition;
		private string _styleFilename;
		public Command DoneCommand { get; set; }

		public int SliderMaxVertical
		{
			get { return _sliderMaxVertical; }
			set
			{
				_sliderMaxVertical = value;
				OnPropertyChanged("SliderMaxVertical");
			}
		}

		public int SliderMinVertical
		{
			get { return _sliderMinVertical; }
			set
			{
				_sliderMinVertical = value;
				OnPropertyChanged("SliderMinVertical");
			}
		}

		public int SliderMax
		{
			get { return _sliderMax; }
			set
			{
				_sliderMax = value;
				OnPropertyChanged("SliderMax");
			}
		}

		public int HorizontalPosition
		{
			get { return _horizontalPosition; }
			set
			{
				_horizontalPosition = value;
				OnPropertyChanged("HorizontalPosition");
			}
		}

		public int SliderVerticalValue
		{
			get { return _sliderVerticalValue; }
			set
			{
				_sliderVerticalValue = value;
				// VerticalPosition is always the slider value minus 50; the stored default 55
				// gives 5.
				VerticalPosition = value - 50;
				OnPropertyChanged("SliderVerticalValue");
			}
		}

		public int VerticalPosition
		{
			get { return _verticalPosition; }
			set
			{
				_verticalPosition = value;
				OnPropertyChanged("VerticalPosition");
			}
		}

		public int NotificationLightSize
		{
			get { return _notificationLightSize; }
			set
			{
				_notificationLightSize = value;
				OnPropertyChanged("NotificationLightSize");
			}
		}

		public string StyleFilename
		{
			get { return _styleFilename; }
			set
			{
				_styleFilename = value;
				OnPropertyChanged("StyleFilename");
			}
		}

		/// <summary>
		/// Initial value of 35, replaced in the constructor by the stored size, which also defaults
		/// to 35.
		/// </summary>
		private int _notificationLightSize = 35;

		public PositionAndSizeViewModel(AnimationView animationView)
        {
			// A quarter of the page height, cast to int; an 800-unit page gives 200.
			SliderMaxVertical = (int)Application.Current.MainPage.Height / 4;

			DoneCommand = new Command(Done);

			HorizontalPosition = Preferences.Get("HorizontalPosition", 10);
			// Set through the property so VerticalPosition is derived from the stored value as
			// well.
			SliderVerticalValue = Preferences.Get("SliderVerticalValue", 55);
			NotificationLightSize = Preferences.Get("NotificationLightSize", 35);
			// Horizontal range is page width minus the light's size so the light stays on
			// screen, e.g. 400 - 35 gives 365.
			SliderMax = (int)Application.Current.MainPage.Width - NotificationLightSize;
			StyleFilename = Preferences.Get("NotificationLightStyle", "NotificationLightStyles/notification_circle_default.json");
		}

		/// <summary>
		/// VerticalPosition is not saved because it can be derived again from SliderVerticalValue;
		/// the modal is popped only after all three values are written.
		/// </summary>
		private async void Done()
		{
			Preferences.Set("HorizontalPosition", HorizontalPosition);
			Preferences.Set("SliderVerticalValue", SliderVerticalValue);
			Preferences.Set("NotificationLightSize", NotificationLightSize);
			await Application.Current.MainPage.Navigation.PopModalAsync();
		}
	}
}
