namespace ShewhartControlChart.ViewModels
{
    /// <summary>
    ///     ViewModel окна О программе
    /// </summary>
    public class AboutViewModel : WindowViewModelBase
    {
        /// <summary>
        /// Computed on each read, so it follows any change of App.ComputerId.
        /// </summary>
        public string ProductId => $"Код продукта: {App.ComputerId}";

    }
}
