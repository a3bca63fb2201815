/*
 * The code-behind only loads the XAML layout. It sets no DataContext, so the control uses whatever
 * it inherits from its parent.
 */
using System.Windows;
using System.Windows.Controls;
using ShewhartControlChart.Database.Model;

namespace ShewhartControlChart.Views.Controls
{
    /// <summary>
    /// Логика взаимодействия для ControlGroup.xaml
    /// </summary>
    public partial class ControlGroup : UserControl
    {
        public ControlGroup()
        {
            InitializeComponent();
        }
    }
}
