/*
 * Named nuclide with a half-life; ToString yields its name and never returns null.
 */
namespace ShewhartControlChart.Database.Model
{
    public class Nuclide
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public double HalfLife { get; set; }

        public override string ToString()
        {
            return Name ?? "";
        }
    }
}
