using System.Windows;
using System.Windows.Documents;
using ShewhartControlChart.Database.Model;
using ShewhartControlChart.ViewModels.Controls;

namespace ShewhartControlChart.Database.Report.Xps
{
    /// <summary>
    /// Prints the Q and R charts of one control group for one user, as the main window shows them.
    /// </summary>
    public class ChartsReport : IReportXps
    {
        private readonly User _user;
        private readonly ControlGroup _group;
        private readonly ControlGroupViewModel _vm;

        public ChartsReport(User user, ControlGroup group, ControlGroupViewModel vm)
        {
            _user = user;
            _group = group;
            _vm = vm;
        }

        public FlowDocument CreateDocument()
        {
            var doc = Tools.CreateDocument();

            var title = new Paragraph
            {
                FontSize = 18.0,
                TextAlignment = TextAlignment.Center
            };
            title.Inlines.Add(new Run($"Контрольные карты {_group.Name}"));
            doc.Blocks.Add(title);

            doc.Blocks.Add(new BlockUIContainer(new Views.Controls.ControlGroup
            {
                DataContext = _vm,
                Height = 760.0
            }));

            var sign = new Paragraph();
            sign.Inlines.Add(new Run($"Оператор: {_user}"));
            sign.Inlines.Add(new LineBreak());
            sign.Inlines.Add(new Run("Подпись: ____________"));
            doc.Blocks.Add(sign);
            return doc;
        }
    }
}
