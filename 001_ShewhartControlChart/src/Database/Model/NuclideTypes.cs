/*
 * Three nuclide categories with default underlying values Alpha = 0, Beta = 1, Gamma = 2.
 */
namespace ShewhartControlChart.Database.Model
{
    public enum NuclideTypes
    {
        Alpha,
        Beta,
        Gamma
    }
}
