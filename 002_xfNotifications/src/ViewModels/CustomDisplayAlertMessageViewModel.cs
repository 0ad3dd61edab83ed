/*
 * Backs a popup dialog that shows a title, a message and up to three button captions, all bindable
 * through property-change notifications. Each button command closes the topmost popup with
 * Rg.Plugins.Popup's PopPopupAsync. The positive and negative commands first record the user's
 * choice in Result, so it is already set when the popup closes.
 */
using System;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;

namespace xfNotifications.ViewModels
{
    class CustomDisplayAlertMessageViewModel : BaseViewModel
    {
		private string _title;
		private string _message;
		private string _positiveText;
		private string _negativeText;
		private string _okText;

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

		public string PositiveText
		{
			get { return _positiveText; }
			set
			{
				_positiveText = value;
				OnPropertyChanged("PositiveText");
			}
		}

		public string NegativeText
		{
			get { return _negativeText; }
			set
			{
				_negativeText = value;
				OnPropertyChanged("NegativeText");
			}
		}

		public string OkText
		{
			get { return _okText; }
			set
			{
				_okText = value;
				OnPropertyChanged("OkText");
			}
		}

		public Command OkCommand { get; set; }
        public Command NegativeCommand { get; set; }
        public Command PositiveCommand { get; set; }

		/// <summary>
		/// Defaults to false, and Ok never writes it, so closing through Ok leaves whatever value
		/// it already had.
		/// </summary>
		public bool Result { get; set; }

		public CustomDisplayAlertMessageViewModel(string title, string message, string positiveText, string negativeText, string okText)
        {
            PositiveText = positiveText;
            NegativeText = negativeText;
            Title = title;
            Message = message;
            OkText = okText;

            // Ok takes no parameter, so it binds to the Command(Action) overload; Positive and
            // Negative take the command parameter and ignore it.
            OkCommand = new Command(Ok);
            PositiveCommand = new Command(Positive);
            NegativeCommand = new Command(Negative);
        }

        /// <summary>
        /// Result is set before the pop so the choice is stored by the time the popup is gone.
        /// </summary>
        private async void Negative(object obj)
        {
            Result = false;
			await Application.Current.MainPage.Navigation.PopPopupAsync();
        }

        private async void Positive(object obj)
        {
            Result = true;
			await Application.Current.MainPage.Navigation.PopPopupAsync();
		}

        private async void Ok()
        {
			await Application.Current.MainPage.Navigation.PopPopupAsync();
		}
    }
}
