using System.Windows;
using System.Windows.Controls;
using ShewhartControlChart.ViewModels;

namespace ShewhartControlChart.Views
{
    /// <summary>
    /// Логика взаимодействия для SourcesView.xaml
    /// </summary>
    public partial class SourcesView : Window
    {
        public SourcesView()
        {
            InitializeComponent();
            // A fresh SourcesViewModel is created for each window.
            DataContext = new SourcesViewModel();
        }
    }
}
