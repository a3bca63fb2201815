using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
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
            // The view model is created after InitializeComponent so bindings resolve against it;
            // a null source means a new record is being added.
            DataContext = new AddSourceDialogViewModel(source);
        }
    }
}
