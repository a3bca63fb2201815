/*
 * One timed value a user recorded for a control group, linked by GroupId and UserId.
 */
using System;

namespace ShewhartControlChart.Database.Model
{
    public class Val
    {
        public long Id { get; set; }
        public long GroupId { get; set; }
        public long UserId { get; set; }
        public double Value { get; set; }
        public DateTime Time { get; set; }
    }
}
