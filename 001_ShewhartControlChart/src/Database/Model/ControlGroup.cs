/*
 * One measurement series linked by id to a device, a reference source and a user. It holds five
 * measured values and a result, and the first-values report prints ResultMeasure under its average
 * heading.
 */
using System;

namespace ShewhartControlChart.Database.Model
{
    public class ControlGroup
    {
        public long Id { get; set; }
        public long DeviceId { get; set; }
        public long SourceId { get; set; }
        public string Name { get; set; }
        public string Units { get; set; }
        public DateTime MeasTime { get; set; }
        public double FirstMeasure { get; set; }
        public double SecondMeasure { get; set; }
        public double ThirdMeasure { get; set; }
        public double FourthMeasure { get; set; }
        public double FifthMeasure { get; set; }
        public double ResultMeasure { get; set; }
        public long UserId { get; set; }
    }
}
