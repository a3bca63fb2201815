/*
 * License window whose view model gets its Loaded call when WPF raises the window's Loaded event,
 * after layout, not in the constructor.
 */
using ShewhartControlChart.ViewModels;
using System.Windows;

namespace ShewhartControlChart.Views
{
    /// <summary>
    /// Логика взаимодействия для LicenseView.xaml
    /// </summary>
    public partial class LicenseView : Window
    {
        public LicenseView()
        {
            InitializeComponent();
            DataContext = new LicenseViewModel();
            Loaded += (s, a) =>
            {
                (DataContext as LicenseViewModel).Loaded();
            };
        }
    }
}
