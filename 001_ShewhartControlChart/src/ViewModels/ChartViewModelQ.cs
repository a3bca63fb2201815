/*
 * Holds all the data that one Q chart window binds to, and nothing in it computes anything. The
 * constructor copies each argument into the property of the same name. The four DataPoint lists
 * are kept by reference, so changes the caller later makes to those lists show through here. The
 * rest are plain doubles supplied by the caller: six Sko band values, six Sigma levels, QAvg and
 * two date values.
 */
using System.Collections.Generic;
using OxyPlot;

namespace ShewhartControlChart.ViewModels
{
    /// <summary>
    ///     ViewModel графиков КК
    /// </summary>
    public class ChartViewModelQ : WindowViewModelBase
    {
        /// <summary>
        /// Arguments are matched by position, and the Sko and Sigma groups each run through several
        /// doubles of the same type in a row. Swapping two of them compiles without error but draws
        /// the wrong lines.
        /// </summary>
        public ChartViewModelQ(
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
            double sigma,
            double sigma2,
            double sigma3,
            double sigmaNeg,
            double sigma2Neg,
            double sigma3Neg,
            double qAvg,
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
            Sigma = sigma;
            Sigma2 = sigma2;
            Sigma3 = sigma3;
            SigmaNeg = sigmaNeg;
            Sigma2Neg = sigma2Neg;
            Sigma3Neg = sigma3Neg;
            QAvg = qAvg;
            CurrentDate = currentDate;
            CurrentMaxDate = currentMaxDate;
        }

        public string Title { get; private set; }

        /// <summary>
        /// The dates are held as doubles, the same numeric type that DataPoint uses for its
        /// coordinates, so they can be compared with point X values directly.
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

        public double Sigma { get; private set; }

        public double Sigma2 { get; private set; }

        public double Sigma3 { get; private set; }

        public double SigmaNeg { get; private set; }

        public double Sigma2Neg { get; private set; }

        public double Sigma3Neg { get; private set; }

        /// <summary>
        /// QAvg is the only property with a public setter, so it is the one value that can be
        /// replaced after construction. Every other value is fixed for the life of the object.
        /// </summary>
        public double QAvg { get; set; }
    }
}
