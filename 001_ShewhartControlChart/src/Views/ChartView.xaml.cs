/*
 * Opens a chart window whose view model depends on which constructor the caller picks. The longer
 * overload builds ChartViewModelQ, which also takes three positive and three negative sigma values
 * and qAvg. The shorter overload builds ChartViewModelR. Both pass the title, units, four OxyPlot
 * point lists, the six sko bounds and the two date values straight through in order, with no
 * checks here.
 */
using System.Collections.Generic;
using System.Windows;
using OxyPlot;
using ShewhartControlChart.ViewModels;

namespace ShewhartControlChart.Views
{
    /// <summary>
    /// Логика взаимодействия для ChartView.xaml
    /// </summary>
    public partial class ChartView : Window
    {
        /// <summary>
        /// Told apart from the other overload only by its seven extra doubles. The arguments are
        /// positional, so swapping two of the many same-typed doubles still compiles and puts
        /// values in the wrong slots.
        /// </summary>
        public ChartView(
            string title, string units,
            IList<DataPoint> avgPoints,
            IList<DataPoint> maxPoints,
            IList<DataPoint> minPoints,
            IList<DataPoint> points,
            double sko1Min, double sko1Max, double sko2Min,
            double sko2Max, double sko3Min, double sko3Max,
            double sigma, double sigma2, double sigma3,
            double sigmaNeg, double sigma2Neg, double sigma3Neg,
            double qAvg,
            
            double currentDate,
            double currentMaxDate)
        {
            InitializeComponent();
            DataContext = new ChartViewModelQ(
                title, units,
                avgPoints, maxPoints, minPoints, points,
                sko1Min, sko1Max, sko2Min,
                sko2Max, sko3Min, sko3Max,
                sigma, sigma2, sigma3,
                sigmaNeg, sigma2Neg, sigma3Neg,
                qAvg,
                currentDate, currentMaxDate);
        }
        
        public ChartView(
            string title, string units,
            IList<DataPoint> avgPoints,
            IList<DataPoint> maxPoints,
            IList<DataPoint> minPoints,
            IList<DataPoint> points,
            double sko1Min, double sko1Max, double sko2Min,
            double sko2Max, double sko3Min, double sko3Max,
            
            double currentDate,
            double currentMaxDate)
        {
            InitializeComponent();
            DataContext = new ChartViewModelR(
                title, units,
                avgPoints, maxPoints, minPoints, points,
                sko1Min, sko1Max, sko2Min,
                sko2Max, sko3Min, sko3Max,
                currentDate, currentMaxDate);
        }
    }
}
