/*
 * Dialog window whose DataContext is an AddSourceDialogViewModel built from the optional source.
 * When no source is given, null is passed on to the view model.
 */
using System.Windows;
using System.Windows.Controls;
using ShewhartControlChart.Database.Model;
using ShewhartControlChart.ViewModels;

namespace ShewhartControlChart.Views
{
    /// <summary>
    /// Логика взаимодействия для AddSourceDialog.xaml
    /// </summary>
    public partial class AddSourceDialog : Window
    {
        public AddSourceDialog(Source source = null)
        {
            InitializeComponent();
            DataContext = new AddSourceDialogViewModel(source);
        }
    }
}
