using System.IO;
using xfNotifications.ViewModels;

namespace xfNotifications.Database.Models
{
	/// <summary>
	/// One notification light style: its Lottie file and whether it is the selected one.
	/// </summary>
	public class NotificationLightStyleModel : BaseViewModel
	{
		private bool _isSelected;

		public string Filename { get; set; }

		/// <summary>
		/// The file's name without its folder, prefix and extension, e.g. "circle pulse 1".
		/// </summary>
		public string Name => Path.GetFileNameWithoutExtension(Filename).Replace("notification_", "").Replace('_', ' ');

		public bool IsSelected
		{
			get { return _isSelected; }
			set
			{
				_isSelected = value;
				OnPropertyChanged("IsSelected");
			}
		}
	}
}
