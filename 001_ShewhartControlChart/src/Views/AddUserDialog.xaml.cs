/*
 * Window for adding a user that loads its XAML and binds it to a fresh AddUserDialogViewModel.
 */
using System.Windows;
using ShewhartControlChart.ViewModels;

namespace ShewhartControlChart.Views
{
    /// <summary>
    /// Логика взаимодействия для AddUserDialog.xaml
    /// </summary>
    public partial class AddUserDialog : Window
    {
        public AddUserDialog()
        {
            InitializeComponent();
            DataContext = new AddUserDialogViewModel();
        }
    }
}
