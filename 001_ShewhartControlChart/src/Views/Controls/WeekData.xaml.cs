/*
 * The code-behind only loads the XAML layout and sets no DataContext of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace ShewhartControlChart.Views.Controls
{
    /// <summary>
    ///     Логика взаимодействия для WeekData.xaml
    /// </summary>
    public partial class WeekData : UserControl
    {
        public WeekData()
        {
            InitializeComponent();
        }
    }
}
