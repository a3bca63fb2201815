/*
 * Plain row of the Company table, filled and saved by CompanyController.
 */
namespace ShewhartControlChart.Database.Model
{
    public class Company
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }
    }
}
