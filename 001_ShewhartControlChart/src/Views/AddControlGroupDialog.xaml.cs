/*
 * Window for adding a control group that loads its XAML and binds it to a fresh
 * AddControlGroupDialogViewModel.
 */
using System.Windows;
using ShewhartControlChart.ViewModels;

namespace ShewhartControlChart.Views
{
    /// <summary>
    /// Логика взаимодействия для AddControlGroupDialog.xaml
    /// </summary>
    public partial class AddControlGroupDialog : Window
    {
        public AddControlGroupDialog()
        {
            InitializeComponent();
            DataContext = new AddControlGroupDialogViewModel();
        }
    }
}
