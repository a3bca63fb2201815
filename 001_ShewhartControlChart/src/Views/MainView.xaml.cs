/*
 * Main window that loads its XAML and sets a new MainViewModel as its DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using ShewhartControlChart.ViewModels;

namespace ShewhartControlChart.Views
{
    /// <summary>
    /// Логика взаимодействия для MainView.xaml
    /// </summary>
    public partial class MainView : Window
    {

        public MainView()
        {
            InitializeComponent();
            DataContext = new MainViewModel();
        }
    }
}
