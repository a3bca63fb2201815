/*
 * Window that is its own binding source, so the XAML binds ResponseText and both commands
 * directly. Setting DialogResult closes the window, which is only allowed when it was opened with
 * ShowDialog.
 */
using System.Windows;
using System.Windows.Input;
using ShewhartControlChart.ViewModels;

namespace ShewhartControlChart.Views
{
    /// <summary>
    /// Логика взаимодействия для EditTextDialog.xaml
    /// </summary>
    public partial class EditTextDialog : Window
    {
        public string ResponseText { get; set; }
        
        /// <summary>
        /// A new command object is made on each read.
        /// </summary>
        public ICommand OkCommand => new DelegateCommand(o =>
        {
            DialogResult = true;
        });

        public ICommand CancelCommand => new DelegateCommand(o =>
        {
            DialogResult = false;
        });

        public EditTextDialog()
        {
            InitializeComponent();
            DataContext = this;
        }
    }
}
