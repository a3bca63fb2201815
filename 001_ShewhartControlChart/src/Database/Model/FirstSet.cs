/*
 * A single value linked to a control group through GroupId.
 */
namespace ShewhartControlChart.Database.Model
{
    public class FirstSet
    {
        public long Id { get; set; }
        public long GroupId { get; set; }
        public double Value { get; set; }
    }
}
