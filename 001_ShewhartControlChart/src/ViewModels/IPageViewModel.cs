/*
 * Contract for page view models that expose a Name string and a long Id.
 */
namespace ShewhartControlChart.ViewModels
{
    public interface IPageViewModel
    {
        string Name { get; }

        long Id { get; }
    }
}
