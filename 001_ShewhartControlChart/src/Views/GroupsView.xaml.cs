/*
 * Window for groups that loads its XAML and binds it to a fresh GroupsViewModel.
 */
using System.Windows;
using System.Windows.Controls;
using ShewhartControlChart.ViewModels;

namespace ShewhartControlChart.Views
{
    /// <summary>
    /// Логика взаимодействия для GroupsView.xaml
    /// </summary>
    public partial class GroupsView : Window
    {
        public GroupsView()
        {
            InitializeComponent();
            DataContext = new GroupsViewModel();
        }
    }
}
