/*
 * Edits an existing user. User is the same instance the caller passed in. OkCommand repeats the
 * add dialog's duplicate checks but skips the record with the same Id, then stores the user.
 * Changing the password opens a separate dialog that saves independently.
 */
using System.Windows;
using System.Windows.Input;
using ShewhartControlChart.Views;

namespace ShewhartControlChart.ViewModels
{
    /// <summary>
    ///     ViewModel окна изменения данных пользователя
    /// </summary>
    public class EditUserDialogViewModel : WindowViewModelBase
    {
        public EditUserDialogViewModel(Database.Model.User user)
        {
            User = user;
        }

        public Database.Model.User User { get; private set; }

        /// <summary>
        /// The password dialog saves on its own OK, so choosing Cancel here afterwards does not
        /// roll back a changed password.
        /// </summary>
        public ICommand EditPassCommand => new DelegateCommand(o =>
        {
            new EditPasswordDialog(User.Id)
            {
                Owner = Current,
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            }.ShowDialog();
        });

        public ICommand OkCommand => new DelegateCommand(o =>
        {
            Database.Model.User.TrimName(User);
            var users = App.Database.Users.GetAll();
            foreach (var user in users)
            {
                // The Id check excludes the edited user, so keeping one's own unchanged login or
                // name passes.
                if (User.Login == user.Login && User.Id != user.Id)
                {
                    MessageBox.Show($"Пользователь с таким логином \"{User.Login}\" уже существует.", "", MessageBoxButton.OK);
                    return;
                }

                if (User.FullName == user.FullName && User.Id != user.Id)
                {
                    MessageBox.Show($"Пользователь с таким именем \"{User.FullName}\" уже существует.", "", MessageBoxButton.OK);
                    return;
                }
            }

            // Choosing Cancel skips this update, but any changes already made to the shared User
            // object remain on it.
            App.Database.Users.Update(User);
            DialogResult = true;
        });

        public ICommand CancelCommand => new DelegateCommand(o => {                             
            DialogResult = false;
        });
    }
}
