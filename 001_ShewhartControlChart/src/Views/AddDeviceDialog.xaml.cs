/*
 * Window for adding a device that loads its XAML and binds it to a fresh AddDeviceDialogViewModel.
 */
using System.Windows;
using ShewhartControlChart.ViewModels;

namespace ShewhartControlChart.Views
{
    /// <summary>
    /// Логика взаимодействия для AddDeviceDialog.xaml
    /// </summary>
    public partial class AddDeviceDialog : Window
    {
        public AddDeviceDialog()
        {
            InitializeComponent();
            DataContext = new AddDeviceDialogViewModel();
        }
    }
}
