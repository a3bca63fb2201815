/*
 * Window for changing a password that hands the given user id to EditPasswordDialogViewModel,
 * which becomes its binding source.
 */
using System.Windows;
using ShewhartControlChart.ViewModels;

namespace ShewhartControlChart.Views
{
    /// <summary>
    /// Логика взаимодействия для EditPasswordDialog.xaml
    /// </summary>
    public partial class EditPasswordDialog : Window
    {
        public EditPasswordDialog(long userId)
        {
            InitializeComponent();
            DataContext = new EditPasswordDialogViewModel(userId);
        }
    }
}
