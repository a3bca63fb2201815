using System.Windows;
using ShewhartControlChart.ViewModels;

namespace ShewhartControlChart.Views
{
    /// <summary>
    /// Логика взаимодействия для DevicesView.xaml
    /// </summary>
    public partial class DevicesView : Window
    {
        public DevicesView()
        {
            InitializeComponent();
            DataContext = new DevicesViewModel();
        }
    }
}
