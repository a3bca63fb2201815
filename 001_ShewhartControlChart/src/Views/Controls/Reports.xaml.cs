/*
 * The code-behind only loads the XAML layout. No DataContext is set here, so bindings resolve
 * against the inherited one.
 */
using System.Windows;
using System.Windows.Controls;
using ShewhartControlChart.Database.Model;
using ShewhartControlChart.Views.Controls;

namespace ShewhartControlChart.Views.Controls
{
    /// <summary>
    /// Логика взаимодействия для Reports.xaml
    /// </summary>
    public partial class Reports : UserControl
    {
        public Reports()
        {
            InitializeComponent();
        }
    }
}
