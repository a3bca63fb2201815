/*
 * Contract for report types that build and return a WPF FlowDocument.
 */
using System.Windows.Documents;

namespace ShewhartControlChart.Database.Report.Xps
{
    public interface IReportXps
    {
        FlowDocument CreateDocument();
    }
}
