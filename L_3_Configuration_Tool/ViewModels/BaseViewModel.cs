/*
 * Base for the view models. NotifyPropertyChanged raises PropertyChanged for one name. With the
 * default empty name, it tells WPF that every property changed.
 */
using System.ComponentModel;
using System.Security.Permissions;

namespace L_3_Configuration_Tool.ViewModels
{
    internal class BaseViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

       internal void NotifyPropertyChanged(string propertyName = "")
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
