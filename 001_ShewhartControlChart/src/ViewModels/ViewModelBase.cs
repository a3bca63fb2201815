/*
 * Base for every view model in these files. It implements INotifyPropertyChanged, and SetProperty
 * stores a value and raises PropertyChanged only when the value differs by Equals.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace ShewhartControlChart.ViewModels
{
    public class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Returns whether the value changed. For example, setting CanDelete from false to true
        /// stores it and raises one notice; setting true again returns false and raises nothing.
        /// CallerMemberName supplies the name when a setter omits it.
        /// </summary>
        protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (Equals(storage, value))
            {
                return false;
            }

            storage = value;
            this.OnPropertyChanged(propertyName);
            return true;
        }
    }
}
