/*
 * Window for editing a user: the User passed in goes to EditUserDialogViewModel, which becomes the
 * XAML's binding source.
 */
using System.Windows;
using ShewhartControlChart.Database.Model;
using ShewhartControlChart.ViewModels;

namespace ShewhartControlChart.Views
{
    /// <summary>
    /// Логика взаимодействия для EditUserDialog.xaml
    /// </summary>
    public partial class EditUserDialog : Window
    {
        public EditUserDialog(User user)
        {
            InitializeComponent();
            DataContext = new EditUserDialogViewModel(user);
        }
    }
}
