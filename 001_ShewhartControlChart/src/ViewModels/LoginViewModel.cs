/*
 * Backs the login window. The user picks an account from the full user list, and the PasswordBox
 * itself is passed as the command parameter, so the password is read only when OK runs. A
 * successful login stores the user in App.User and replaces this window with the main window at
 * the same size, position and state.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ShewhartControlChart.Database.Model;
using ShewhartControlChart.Views;

namespace ShewhartControlChart.ViewModels
{
    public class LoginViewModel : WindowViewModelBase
    {
        public LoginViewModel()
        {
            Users = App.Database.Users.GetAll();            
        }

        public List<User> Users { get; set; }

        public User SelectedUser { get; set; }

        public ICommand OkCommand
        {
            get
            {
                return new DelegateCommand(Ok);
            }
        }

        private void Ok(object obj)
        {
            if (SelectedUser == null)
                return;
            // The command parameter must be the PasswordBox. Any other object fails this cast.
            string password = ((PasswordBox) obj).Password;
            var user = App.Database.Users.Login(SelectedUser.Login, password);
            // A null result from Login means the login and password did not match. The message is
            // shown and the window stays open.
            if (user == null)
            {
                MessageBox.Show(Current, "Неверный логин и/или пароль");
                return;
            }
            App.User = user;
            new MainView() { Width = Current.Width, Height = Current.Height, WindowState = Current.WindowState, Left = Current.Left, Top = Current.Top }.Show();            
            Close();
        }
    }
}
