/*
 * Backs the add-user dialog. The constructor prepares a blank, non-deleted user with the first
 * listed role, and the dialog's fields edit that user and the password. OkCommand trims the names
 * and then scans every stored user. It stops at the first user whose login or full name matches
 * exactly, shows a message and returns without storing anything, so the dialog stays open for a
 * correction.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using ShewhartControlChart.Database.Model;

namespace ShewhartControlChart.ViewModels
{
    /// <summary>
    ///     ViewModel окна добавления пользователя
    /// </summary>
    public class AddUserDialogViewModel : WindowViewModelBase
    {
        public AddUserDialogViewModel()
        {
            // The order of this list matters, because Roles[0] becomes the default role of the new
            // user.
            Roles = new List<Role>
            {
                Role.User,
                Role.Admin
            };
            User = new User { Role = Roles[0], Deleted = false};
        }

        public List<Role> Roles { get; private set; }

        public User User { get; private set; }

        public string Pass { get; set; }

        public ICommand OkCommand => new DelegateCommand(o =>
        {
            User.TrimName(User);
            var users = App.Database.Users.GetAll();
            foreach (var user in users)
            {
                // Both checks are plain string equality after trimming, so logins that differ only
                // in letter case both pass.
                if (User.Login == user.Login)
                {
                    MessageBox.Show($"Пользователь с таким логином \"{User.Login}\" уже существует.", "",
                        MessageBoxButton.OK);
                    return;
                }

                if (User.FullName == user.FullName)
                {
                    MessageBox.Show($"Пользователь с таким именем \"{User.FullName}\" уже существует.", "",
                        MessageBoxButton.OK);
                    return;
                }
            }

            // A password that was never entered is null and is stored as an empty string.
            App.Database.Users.Add(User, Pass ?? "");
            DialogResult = true;
        });

        public ICommand CancelCommand => new DelegateCommand(o => {                             
            DialogResult = false;
        });
    }
}
