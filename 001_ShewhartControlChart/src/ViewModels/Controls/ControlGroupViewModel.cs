/*
 * Builds the data for a Shewhart Q chart (weekly means) and R chart (weekly ranges) for one
 * control group and user. The constructor fixes fixed-ratio sigma lines around the group's
 * reference value, then Reload reads the stored weekly measurement sets. Reload corrects each
 * value for radioactive decay since the group's measurement time, keeps only complete five-value
 * weeks, and derives the point series, limit lines and zone bounds from the FirstSet controller's
 * formulas. ResizeCommand hands one of the two sets of series to a ChartView dialog. Reload must
 * run again for new measurements to appear, because nothing here watches the database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using OxyPlot;
using OxyPlot.Axes;
using ShewhartControlChart.Database.Model;
using ShewhartControlChart.Views;

namespace ShewhartControlChart.ViewModels.Controls
{
    public class ControlGroupViewModel : ViewModelBase, IPageViewModel
    {
        private readonly ControlGroup _group;
        private readonly User _user;

        public ControlGroupViewModel(ControlGroup group, User user)
        {
            _group = group;
            _user = user;
            var device = App.Database.Devices.Get(_group.DeviceId);
            // Each line is ResultMeasure scaled by 1 plus or minus a multiple of Sko; for
            // ResultMeasure 100 and Sko 0.05 this gives 105, 110 and 115 above and 95, 90 and 85
            // below.
            Sigma = _group.ResultMeasure * (1 + App.Database.FirstSet.Sko(device.Delta));
            Sigma2 = _group.ResultMeasure * (1 + 2 * App.Database.FirstSet.Sko(device.Delta));
            Sigma3 = _group.ResultMeasure * (1 + 3 * App.Database.FirstSet.Sko(device.Delta));
            SigmaNeg = _group.ResultMeasure * (1 - App.Database.FirstSet.Sko(device.Delta));
            Sigma2Neg = _group.ResultMeasure * (1 - 2 * App.Database.FirstSet.Sko(device.Delta));
            Sigma3Neg = _group.ResultMeasure * (1 - 3 * App.Database.FirstSet.Sko(device.Delta));
            QAvg = _group.ResultMeasure;
            // Computed once from the device's Delta here; these sigma values are not refreshed by
            // later Reload calls.
            Reload();
        }

        public string Name => _group.Name;

        public long Id => _group.Id;

        /// <summary>
        /// OLE Automation dates are day counts, so subtracting 1 starts the range one day before
        /// the group's measurement time.
        /// </summary>
        public double CurrentDate => _group.MeasTime.ToOADate() - 1;

        /// <summary>
        /// Likewise, one day after today, so today's point is not drawn on the edge.
        /// </summary>
        public double CurrentMaxDate => DateTime.Today.ToOADate() + 1;

        public string Units => _group.Units;

        /// <summary>
        /// Rebuilds every chart series and zone bound and raises change notifications through
        /// SetProperty; when WeekSet returns null it returns early and keeps the previous series,
        /// which are null before the first successful load.
        /// </summary>
        public void Reload()
        {
            var weekSets = App.Database.ValController.WeekSet(_group.Id, _user.Id);
            var source = App.Database.Sources.Get(_group.SourceId);
            var nuclide = App.Database.Nuclide.Get(source.NuclideId);
            var device = App.Database.Devices.Get(_group.DeviceId);
            if (weekSets == null)
            {
                return;
            }

            // Correction overwrites Value on the objects WeekSet returned, so it is applied once
            // per Reload on freshly read data.
            foreach (var list in weekSets)
            {
                foreach (var val in list)
                {
                    val.Value = NuclideDecayCorrection(nuclide, _group.MeasTime, val.Time, val.Value);
                }
            }

            QPoints = new List<DataPoint>();
            foreach (var list in weekSets)
            {
                // Incomplete weeks are skipped, so a week shows on the chart only after all five
                // values exist; the point sits at the time of the week's first element.
                if (list.Count == 5)
                {
                    QPoints.Add(new DataPoint(DateTimeAxis.ToDouble(list[0].Time), list.Average(x => x.Value)));
                }
            }

            double min = 0;
            double max = 0;
            // With no complete week both ends stay 0, so the limit lines collapse to a single X
            // value of 0.
            if (QPoints.Count > 0)
            {
                min = QPoints.Min(x => x.X);
                max = QPoints.Max(x => x.X);
            }
            var qucl = App.Database.FirstSet.Qucl(_group.ResultMeasure, device.Delta);
            var qlcl = App.Database.FirstSet.Qlcl(_group.ResultMeasure, device.Delta);
            var qavg = _group.ResultMeasure;
            // Each limit is a horizontal two-point line spanning the first to the last plotted
            // week.
            QMaxPoints = new List<DataPoint>
                {
                    new DataPoint(min, qucl),
                    new DataPoint(max, qucl)
                };
            QMinPoints = new List<DataPoint>
                {
                    new DataPoint(min, qlcl),
                    new DataPoint(max, qlcl)
                };
            QAvgPoints = new List<DataPoint>
                {
                    new DataPoint(min, qavg),
                    new DataPoint(max, qavg)
                };
            
            RPoints = new List<DataPoint>();
            foreach (var list in weekSets)
            {
                if (list.Count == 5)
                {
                    // The range is max minus min of the five corrected values; values 10, 12, 11,
                    // 9, 13 give a Q point of 11 and an R point of 4.
                    RPoints.Add(new DataPoint(DateTimeAxis.ToDouble(list[0].Time), list.Max(x => x.Value) - list.Min(x => x.Value)));
                }
            }

            var rucl = App.Database.FirstSet.Rucl(_group.ResultMeasure, device.Delta);
            var rlcl = App.Database.FirstSet.Rlcl();
            var ravg = App.Database.FirstSet.Ravg(_group.ResultMeasure, device.Delta);
            RMaxPoints = new List<DataPoint>
                {
                    new DataPoint(min, rucl),
                    new DataPoint(max, rucl)
                };
            RMinPoints = new List<DataPoint>
                {
                    new DataPoint(min, rlcl),
                    new DataPoint(max, rlcl)
                };
            RAvgPoints = new List<DataPoint>
                {
                    new DataPoint(min, ravg),
                    new DataPoint(max, ravg)
                };
            //ГРАНИЦЫ
            var qdelta1 = (qucl - qavg) / 3;
            // The R zones are split unevenly: above the average they divide the gap up to rucl,
            // below it the gap down to rlcl. For ravg 2, rucl 5 and rlcl 0 the first zone spans
            // 1.33 to 3.
            var rdelta1 = (rucl - ravg) / 3;
            var rdelta2 = (ravg - rlcl) / 3;
            // Q zones are symmetric around qavg and the third zone ends exactly on the Q limits.
            QSko1Min = qavg - qdelta1;
            QSko1Max = qavg + qdelta1;
            QSko2Min = qavg - qdelta1 * 2;
            QSko2Max = qavg + qdelta1 * 2;
            QSko3Min = qavg - qdelta1 * 3;
            QSko3Max = qavg + qdelta1 * 3;
            RSko1Min = ravg - rdelta2;
            RSko1Max = ravg + rdelta1;
            RSko2Min = ravg - rdelta2 * 2;
            RSko2Max = ravg + rdelta1 * 2;
            // The third R zone ends exactly on rlcl and rucl.
            RSko3Min = ravg - rdelta2 * 3;
            RSko3Max = ravg + rdelta1 * 3;
        }

        public double Sigma { get; set; }

        public double Sigma2 { get; set; }

        public double Sigma3 { get; set; }

        public double SigmaNeg { get; set; }

        public double Sigma2Neg { get; set; }

        public double Sigma3Neg { get; set; }

        public double QAvg { get; set; }

        private IList<DataPoint> _qAvgPoints;
        public IList<DataPoint> QAvgPoints
        {
            get => _qAvgPoints;
            private set => SetProperty(ref _qAvgPoints, value);
        }

        private IList<DataPoint> _qMaxPoints;
        public IList<DataPoint> QMaxPoints
        {
            get => _qMaxPoints;
            private set => SetProperty(ref _qMaxPoints, value);
        }

        private IList<DataPoint> _qMinPoints;
        public IList<DataPoint> QMinPoints
        {
            get => _qMinPoints;
            private set => SetProperty(ref _qMinPoints, value);
        }

        private IList<DataPoint> _qPoints;
        public IList<DataPoint> QPoints
        {
            get => _qPoints;
            private set => SetProperty(ref _qPoints, value);
        }
        
        private IList<DataPoint> _rAvgPoints;
        public IList<DataPoint> RAvgPoints
        {
            get => _rAvgPoints;
            private set => SetProperty(ref _rAvgPoints, value);
        }

        private IList<DataPoint> _rMaxPoints;
        public IList<DataPoint> RMaxPoints
        {
            get => _rMaxPoints;
            private set => SetProperty(ref _rMaxPoints, value);
        }

        private IList<DataPoint> _rMinPoints;
        public IList<DataPoint> RMinPoints
        {
            get => _rMinPoints;
            private set => SetProperty(ref _rMinPoints, value);
        }

        private IList<DataPoint> _rPoints;
        public IList<DataPoint> RPoints
        {
            get => _rPoints;
            private set => SetProperty(ref _rPoints, value);
        }
        
        private double _qSko1Min;
        public double QSko1Min
        {
            get => _qSko1Min;
            private set => SetProperty(ref _qSko1Min, value);
        }

        private double _qSko1Max;
        public double QSko1Max
        {
            get => _qSko1Max;
            private set => SetProperty(ref _qSko1Max, value);
        }

        private double _qSko2Min;
        public double QSko2Min
        {
            get => _qSko2Min;
            private set => SetProperty(ref _qSko2Min, value);
        }

        private double _qSko2Max;
        public double QSko2Max
        {
            get => _qSko2Max;
            private set => SetProperty(ref _qSko2Max, value);
        }

        private double _qSko3Min;
        public double QSko3Min
        {
            get => _qSko3Min;
            private set => SetProperty(ref _qSko3Min, value);
        }

        private double _qSko3Max;
        public double QSko3Max
        {
            get => _qSko3Max;
            private set => SetProperty(ref _qSko3Max, value);
        }
        
        private double _rSko1Min;
        public double RSko1Min
        {
            get => _rSko1Min;
            private set => SetProperty(ref _rSko1Min, value);
        }

        private double _rSko1Max;
        public double RSko1Max
        {
            get => _rSko1Max;
            private set => SetProperty(ref _rSko1Max, value);
        }

        private double _rSko2Min;
        public double RSko2Min
        {
            get => _rSko2Min;
            private set => SetProperty(ref _rSko2Min, value);
        }

        private double _rSko2Max;
        public double RSko2Max
        {
            get => _rSko2Max;
            private set => SetProperty(ref _rSko2Max, value);
        }

        private double _rSko3Min;
        public double RSko3Min
        {
            get => _rSko3Min;
            private set => SetProperty(ref _rSko3Min, value);
        }

        private double _rSko3Max;
        public double RSko3Max
        {
            get => _rSko3Max;
            private set => SetProperty(ref _rSko3Max, value);
        }

        /// <summary>
        /// A new command object is built on each get; the parameter picks the chart, and any value
        /// other than "Q" or "R" does nothing.
        /// </summary>
        public ICommand ResizeCommand => new DelegateCommand( o =>
        {
            switch ((string)o)
            {
                case "Q":
                    // Only the Q chart also gets the fixed-ratio sigma lines and QAvg; both
                    // dialogs are modal.
                    new ChartView("Q-КАРТА", Units, QAvgPoints, QMaxPoints, QMinPoints, QPoints, QSko1Min, QSko1Max, QSko2Min, QSko2Max, QSko3Min, QSko3Max, Sigma, Sigma2, Sigma3, SigmaNeg, Sigma2Neg, Sigma3Neg, QAvg, CurrentDate, CurrentMaxDate)
                    {
                        WindowStartupLocation = WindowStartupLocation.CenterScreen
                    }.ShowDialog();
                    break;
                case "R":
                    new ChartView("R-КАРТА", Units, RAvgPoints, RMaxPoints, RMinPoints, RPoints, RSko1Min, RSko1Max, RSko2Min, RSko2Max, RSko3Min, RSko3Max, CurrentDate, CurrentMaxDate)
                    {
                        WindowStartupLocation = WindowStartupLocation.CenterScreen
                    }.ShowDialog();
                    break;
            }
        });

        // Коррекция
        private static double NuclideDecayCorrection(Nuclide nuclide, DateTime attestationDate, DateTime measureDate,
             double currentValue)
        {
            

            // Without a nuclide the value is left uncorrected.
            if (nuclide == null)
            {
                return currentValue;
            }

            var halfLife = nuclide.HalfLife;

            var minutes = (measureDate - attestationDate).TotalMinutes;

            // Dividing by e^(-0.693·t/T), where 0.693 is about ln 2, scales the value back to the
            // group's measurement time. When elapsed minutes equal the half-life the value roughly
            // doubles, and a measurement taken before that time comes out smaller.
            return currentValue / Math.Pow(Math.E, -0.693 * minutes / halfLife);
        }
    }
}
