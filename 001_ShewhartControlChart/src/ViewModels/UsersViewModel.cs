/*
 * Loads all users at construction. After each add, edit or confirmed delete, it reads them again
 * from the database and raises the Users notice by hand, because the property is auto-implemented.
 * Selecting a user recomputes CanEdit and CanDelete, which the view binds to. Add and edit open
 * modal dialogs, and only a true result refreshes the list.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using ShewhartControlChart.Database.Model;
using ShewhartControlChart.Views;

namespace ShewhartControlChart.ViewModels
{
    /// <summary>
    /// User management window; what may be edited depends on the logged-in user's role, what
    /// may be deleted on the selected user's.
    /// </summary>
    public class UsersViewModel : WindowViewModelBase
    {
        private User _selectedUser;
        private bool _canEdit;
        private bool _canDelete;

        public UsersViewModel()
        {
            Users = App.Database.Users.GetAll();
        }

        public List<User> Users { get; set; }

        public User SelectedUser
        {
            get { return _selectedUser; }
            set
            {
                SetProperty(ref _selectedUser, value, "SelectedUser");
                if (_selectedUser == null)
                {
                    // With no selection, both editing and deleting are disabled.
                    CanEdit = false;
                    CanDelete = false;
                    return;
                }
                // A logged-in admin can edit every account; a plain user only their own.
                CanEdit = App.User.Role == Role.Admin || _selectedUser.Id == App.User.Id;
                // Only accounts whose role is User can be deleted, whoever is logged in.
                CanDelete = _selectedUser.Role == Role.User;
            }
        }

        public ICommand AddUserCommand
        {
            get { return new DelegateCommand(AddUser); }
        }

        public ICommand EditUserCommand
        {
            get { return new DelegateCommand(EditUser); }
        }

        public ICommand DeleteUserCommand
        {
            get
            {
                return new DelegateCommand(a =>
                {
                    if (SelectedUser == null)
                        return;
                    if(MessageBox.Show($"Вы действительно хотите удалить пользователя \"{SelectedUser}\"?", "Удалить пользователя", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    {
                        App.Database.Users.Delete(SelectedUser);
                        // The list is reloaded from the database instead of removing the one item.
                        // Because the list is a new instance, it needs the explicit Users notice.
                        Users = App.Database.Users.GetAll();
                        OnPropertyChanged("Users");
                    }
                }); 
            }
        }

        public bool CanEdit
        {
            get { return _canEdit; }
            set { SetProperty(ref _canEdit, value, "CanEdit"); }
        }

        public bool CanDelete
        {
            get { return _canDelete; }
            set { SetProperty(ref _canDelete, value, "CanDelete"); }
        }

        private void AddUser(object obj)
        {
            AddUserDialog dialog = new AddUserDialog() { Owner = Current, WindowStartupLocation = WindowStartupLocation.CenterOwner };
            // Only a true dialog result reloads the list; false or null leaves it as it was.
            if (dialog.ShowDialog().GetValueOrDefault())
            {
                Users = App.Database.Users.GetAll();
                OnPropertyChanged("Users");
            }
        }

        private void EditUser(object obj)
        {
            if (SelectedUser == null)
                return;

            // The selected User instance is passed to the dialog. A true result then replaces the
            // list with new instances from the database.
            EditUserDialog dialog = new EditUserDialog(SelectedUser) { Owner = Current, WindowStartupLocation = WindowStartupLocation.CenterOwner };
            if (dialog.ShowDialog().GetValueOrDefault())
            {
                Users = App.Database.Users.GetAll();
                OnPropertyChanged("Users");
            }
        }
    }
}
