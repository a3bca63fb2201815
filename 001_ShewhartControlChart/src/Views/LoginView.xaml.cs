/*
 * Login window that loads its XAML and sets a fresh LoginViewModel as its DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using ShewhartControlChart.ViewModels;

namespace ShewhartControlChart.Views
{
    /// <summary>
    /// Логика взаимодействия для LoginView.xaml
    /// </summary>
    public partial class LoginView : Window
    {
        public LoginView()
        {
            InitializeComponent();
            DataContext = new LoginViewModel();
        }
    }
}
