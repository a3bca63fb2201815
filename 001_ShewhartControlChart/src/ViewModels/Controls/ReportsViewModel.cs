/*
 * Supplies the report menu for one control group. Reports pairs each internal key with the caption
 * the user sees. ReportCommand receives the chosen pair and opens the matching XPS report as a
 * modal window centred on the screen. The group and user given to the constructor are used for
 * every report. Name and Id mirror the group, so the main window can match this view model to its
 * page by Id.
 */
using System.Collections.Generic;
using System.Windows.Input;
using ShewhartControlChart.Database.Model;
using ShewhartControlChart.Database.Report.Xps;
using ShewhartControlChart.Views;

namespace ShewhartControlChart.ViewModels.Controls
{
    public class ReportsViewModel : WindowViewModelBase, IPageViewModel
    {
        /// <summary>
        /// ReportCall switches on these keys; the captions in Reports are only displayed.
        /// </summary>
        private const string REPORT_VALUE = "REPORT_VALUE";
        private const string REPORT_FIRST_VALUE = "REPORT_FIRST_VALUE";
        private const string REPORT_CHARTS = "REPORT_CHARTS";

        private readonly ControlGroup _group;
        private readonly User _user;

        public ReportsViewModel(ControlGroup group, User user)
        {
            _group = group;
            _user = user;
            Reports = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>(REPORT_VALUE, "Протокол измерения"), 
                new KeyValuePair<string, string>(REPORT_FIRST_VALUE, "Внутрилабораторный контроль качества"), 
                new KeyValuePair<string, string>(REPORT_CHARTS, "Графики"), 
            };

            ReportCommand = new DelegateCommand(ReportCall);
        }

        public string Name
        {
            get { return _group.Name; }
        }

        public long Id
        {
            get { return _group.Id; }
        }

        public List<KeyValuePair<string, string>> Reports { get; private set; }

        public ICommand ReportCommand { get; private set; }

        private void ReportCall(object obj)
        {
            // Nothing selected means no report. Any other parameter must be a boxed
            // KeyValuePair<string, string> for the cast below.
            if (obj == null) 
                return;
            KeyValuePair<string, string> report = (KeyValuePair<string, string>) obj;

            // A key that matches none of the three cases opens nothing. Each ShowDialog call
            // blocks until its report window closes.
            switch (report.Key)
            {
                case REPORT_VALUE:
                    ValuesReport valuesReport = new ValuesReport(_user, _group);
                    new ReportView(valuesReport.CreateDocument()) {WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen}.ShowDialog();
                    break;
                case REPORT_FIRST_VALUE:
                    FirstValuesReport firstValuesReport = new FirstValuesReport(_group);
                    new ReportView(firstValuesReport.CreateDocument()) { WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen }.ShowDialog();
                    break;
                case REPORT_CHARTS:
                    // The charts report builds a new ControlGroupViewModel for the same group and
                    // user and passes it to ChartsReport together with them.
                    var vm = new ControlGroupViewModel(_group, _user);
                    ChartsReport chartsReport = new ChartsReport(_user, _group, vm);
                    new ReportView(chartsReport.CreateDocument()) { WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen }.ShowDialog();
                    break;
            }
        }
    }
}
