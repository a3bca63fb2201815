/*
 * Edits the single organisation record. The constructor makes sure at least one company row exists
 * and binds the first one, and Ok writes it back and closes the window.
 */
using System.Windows;
using System.Windows.Input;
using ShewhartControlChart.Database.Model;

namespace ShewhartControlChart.ViewModels
{
    /// <summary>
    /// ViewModel окна сведений об организации
    /// </summary>
    public class CompanyViewModel : WindowViewModelBase
    {
        public CompanyViewModel()
        {
            var companies = App.Database.Company.GetAll();
            // If the table is empty, an empty Company is added and the list is read again. Without
            // this, companies[0] below would throw on an empty list.
            if (companies.Count == 0)
            {
                App.Database.Company.Add(new Company());
                companies = App.Database.Company.GetAll();
            }

            Company = companies[0];
        }

        public Company Company { get; private set; }

        public ICommand OkCommand => new DelegateCommand(Ok);

        private void Ok(object obj)
        {
            App.Database.Company.Update(Company);
            Close();
        }
    }
}
