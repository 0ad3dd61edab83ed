using System;
using DataAccess;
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
		/// <summary>
		/// The title and message arguments are never assigned, so Title and Message stay null
		/// unless set afterwards.
		/// </summary>
		public CustomDisplayAlertPopupViewModel(string title, string message)
        {
			OkCommand = new Command(Ok);
		}

		private async void Ok()
		{
			await Application.Current.MainPage.Navigation.PopPopupAsync();
		}
	}
}
