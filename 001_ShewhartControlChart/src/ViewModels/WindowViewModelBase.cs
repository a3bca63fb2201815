/*
 * Adds window helpers for view models that serve as a window's DataContext. DialogResult raises
 * its change notice on every set, so a bound DialogCloser can pass the value on. Current and Close
 * find the window by scanning the application's open windows.
 */
using System.Linq;
using System.Windows;

namespace ShewhartControlChart.ViewModels
{
    public class WindowViewModelBase : ViewModelBase
    {
        private bool? _dialogResult;

        public bool? DialogResult
        {
            get { return _dialogResult; }
            set
            {
                // Unlike SetProperty, this notifies even when the value has not changed.
                _dialogResult = value;
                OnPropertyChanged("DialogResult");
            }
        }

        public void Close()
        {
            // Single requires exactly one open window whose DataContext is this view model. If
            // there is none, or more than one, it throws InvalidOperationException; Current
            // follows the same rule.
            Application.Current.Windows.Cast<Window>().Single(w => w.DataContext == this).Close();
        }

        public Window Current
        {
            get
            {
                return Application.Current.Windows.Cast<Window>().Single(w => w.DataContext == this);
            }
        }
    }
}
