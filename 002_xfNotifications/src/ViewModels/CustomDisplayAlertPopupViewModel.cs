/*
 * Backs a single-button popup that binds a title and message and closes the topmost popup with
 * PopPopupAsync when its OK command runs.
 */
using System;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;

namespace xfNotifications.ViewModels
{
	public class CustomDisplayAlertPopupViewModel : BaseViewModel
    {
		private string _title;
		private string _message;

		public string Title
		{
			get { return _title; }
			set
			{
				_title = value;
				OnPropertyChanged("Title");
			}
		}

		public string Message
		{
			get { return _message; }
			set
			{
				_message = value;
				OnPropertyChanged("Message");
			}
		}

		public Command OkCommand { get; set; }
		public CustomDisplayAlertPopupViewModel(string title, string message)
        {
			Title = title;
			Message = message;
			OkCommand = new Command(Ok);
		}

		private async void Ok()
		{
			await Application.Current.MainPage.Navigation.PopPopupAsync();
		}
	}
}
