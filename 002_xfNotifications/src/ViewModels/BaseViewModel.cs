/*
 * Provides INotifyPropertyChanged for view models: OnPropertyChanged takes the calling member's
 * name by default and raises PropertyChanged with it.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace xfNotifications.ViewModels
{
    public class BaseViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
