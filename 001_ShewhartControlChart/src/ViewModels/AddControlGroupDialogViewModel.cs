/*
 * Backs the dialog that records a new control group. The constructor loads every device and source
 * for the pickers and sets the measurement date to today. The view binds the five measures,
 * ResultCommand averages them into ResultMeasure, and OkCommand checks the values and stores the
 * group inside a database transaction. OK and Cancel both end the dialog by setting DialogResult.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using ShewhartControlChart.Database.Model;

namespace ShewhartControlChart.ViewModels
{
    public class AddControlGroupDialogViewModel : WindowViewModelBase
    {
        /// <summary>
        /// Backing field for ResultMeasure. It starts at 0 and is changed only by ResultCommand or
        /// by the bound view.
        /// </summary>
        private double _result;

        public AddControlGroupDialogViewModel()
        {
            Devices = App.Database.Devices.GetAll();
            Sources = App.Database.Sources.GetAll();
            MeasTime = DateTime.Today;

            OkCommand = new DelegateCommand(Ok);
            CancelCommand = new DelegateCommand(Cancel);
            ResultCommand = new DelegateCommand(RefreshResultMeasure);
        }

        public List<Device> Devices { get; private set; }
        public List<Source> Sources { get; private set; }

        public Device Device { get; set; }

        public Source Source { get; set; }

        public string Name { get; set; }

        public string Units { get; set; }

        public DateTime MeasTime { get; set; }

        public double FirstMeasure { get; set; }

        public double SecondMeasure { get; set; }

        public double ThirdMeasure { get; set; }

        public double FourthMeasure { get; set; }

        public double FifthMeasure { get; set; }

        public double ResultMeasure
        {
            get { return _result; }
            set
            {
                // The field is written before SetProperty runs, so SetProperty finds the value
                // unchanged and raises nothing. The change notice comes from the explicit
                // OnPropertyChanged call, which fires on every set.
                _result = value;
                SetProperty(ref _result, value, "ResultMeasure");
                OnPropertyChanged("ResultMeasure");
            }
        }

        public System.Windows.Input.ICommand OkCommand { get; private set; }
        public System.Windows.Input.ICommand CancelCommand { get; private set; }

        public System.Windows.Input.ICommand ResultCommand { get; private set; }
        
        /// <summary>
        /// Uses exact comparison with 0, and the computed ResultMeasure is checked too. For
        /// example, measures 4, 5, 6, 5 and 0 make this true, and so does a ResultMeasure that is
        /// still 0.
        /// </summary>
        public bool HasZero
        {
            get
            {
                return  FirstMeasure == 0 || SecondMeasure == 0 || ThirdMeasure == 0 || FourthMeasure == 0 || FifthMeasure == 0 || ResultMeasure == 0;
            }
        }

        private void Ok(object obj)
        {
            // ResultMeasure stays 0 until ResultCommand has run, so OK refuses to save until the
            // average has been computed at least once. The message tells the user that a value
            // cannot be 0.
            if (HasZero)
            {
                MessageBox.Show(Current, "Значение не может быть 0");
                return;
            }

            // The insert and the commit share one transaction. If Add throws, the using block
            // disposes the transaction without committing it, and DialogResult is never set.
            using (var transaction = App.Database.Connection.BeginTransaction())
            {
                var group = new ControlGroup
                {
                    DeviceId = Device.Id,
                    SourceId = Source.Id,
                    Name = Name,
                    Units = Units,
                    MeasTime = MeasTime,
                    FirstMeasure = FirstMeasure,
                    SecondMeasure = SecondMeasure,
                    ThirdMeasure = ThirdMeasure,
                    FourthMeasure = FourthMeasure,
                    FifthMeasure = FifthMeasure,
                    ResultMeasure = ResultMeasure,
                    UserId = App.User.Id
                };
                App.Database.ControlGroup.Add(group, transaction);
                transaction.Commit();
                DialogResult = true;
            }
        }

        private void RefreshResultMeasure(object obj)
        {
            // Plain mean of the five measures. For example, (10 + 12 + 11 + 9 + 8) / 5 = 50 / 5 =
            // 10.
            ResultMeasure = (FirstMeasure + SecondMeasure + ThirdMeasure + FourthMeasure + FifthMeasure) / 5;
        }

        private void Cancel(object obj)
        {
            DialogResult = false;
        }
    }
}
