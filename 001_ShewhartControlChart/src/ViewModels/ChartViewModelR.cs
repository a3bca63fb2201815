/*
 * Holds the data that one R chart window binds to. The constructor copies each argument into the
 * property of the same name, and every setter is private, so nothing changes after construction.
 * The four DataPoint lists are kept by reference, so the caller's later edits to those lists are
 * still visible.
 */
using System.Collections.Generic;
using OxyPlot;

namespace ShewhartControlChart.ViewModels
{
    /// <summary>
    ///     ViewModel графиков R
    /// </summary>
    public class ChartViewModelR : WindowViewModelBase
    {
        /// <summary>
        /// Arguments are matched by position, and six Sko doubles follow one another. A swapped
        /// pair compiles without error but puts the band lines in the wrong places.
        /// </summary>
        public ChartViewModelR(
            string title,
            string units,
            IList<DataPoint> avgPoints,
            IList<DataPoint> maxPoints,
            IList<DataPoint> minPoints,
            IList<DataPoint> points,
            double sko1Min,
            double sko1Max,
            double sko2Min,
            double sko2Max,
            double sko3Min,
            double sko3Max,
            double currentDate,
            double currentMaxDate)
        {
            Title = title;
            Units = units;
            AvgPoints = avgPoints;
            MaxPoints = maxPoints;
            MinPoints = minPoints;
            Points = points;
            Sko1Min = sko1Min;
            Sko1Max = sko1Max;
            Sko2Min = sko2Min;
            Sko2Max = sko2Max;
            Sko3Min = sko3Min;
            Sko3Max = sko3Max;
            CurrentDate = currentDate;
            CurrentMaxDate = currentMaxDate;
        }

        public string Title { get; private set; }

        /// <summary>
        /// Both dates are doubles, matching DataPoint coordinates, so they can be placed on the
        /// same axis as the series.
        /// </summary>
        public double CurrentDate { get; private set; }

        public double CurrentMaxDate { get; private set; }

        public string Units { get; private set; }

        public IList<DataPoint> AvgPoints { get; private set; }

        public IList<DataPoint> MaxPoints { get; private set; }

        public IList<DataPoint> MinPoints { get; private set; }

        public IList<DataPoint> Points { get; private set; }

        public double Sko1Min { get; private set; }

        public double Sko1Max { get; private set; }

        public double Sko2Min { get; private set; }

        public double Sko2Max { get; private set; }

        public double Sko3Min { get; private set; }

        public double Sko3Max { get; private set; }
    }
}
