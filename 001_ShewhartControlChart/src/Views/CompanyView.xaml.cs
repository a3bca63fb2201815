using System.Windows;
using ShewhartControlChart.ViewModels;

namespace ShewhartControlChart.Views
{
    /// <summary>
    /// Логика взаимодействия для CompanyView.xaml
    /// </summary>
    public partial class CompanyView : Window
    {
        public CompanyView()
        {
            InitializeComponent();
            DataContext = new CompanyViewModel();
        }
    }
}
