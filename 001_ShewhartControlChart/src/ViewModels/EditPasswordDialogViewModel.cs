/*
 * Changes a user's password by id. OkCommand writes the password straight to the database and
 * reports success. Pass is handed over unchanged, so it is null if nothing was typed.
 */
using System.Windows.Input;

namespace ShewhartControlChart.ViewModels
{
    /// <summary>
    ///     ViewModel окна изменения пароля
    /// </summary>
    public class EditPasswordDialogViewModel : WindowViewModelBase
    {
        private readonly long _userId;
        
        public EditPasswordDialogViewModel(long userId)
        {
            _userId = userId;
        }
        
        public string Pass { get; set; }

        public ICommand OkCommand => new DelegateCommand(o =>
        {
            // The update is stored at once. Closing a parent dialog afterwards does not undo it.
            App.Database.Users.UpdatePass(_userId, Pass);
            DialogResult = true;
        });

        public ICommand CancelCommand => new DelegateCommand(o => {                             
            DialogResult = false;
        });
    }
}
