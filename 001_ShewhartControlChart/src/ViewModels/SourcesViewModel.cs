/*
 * Backs the sources window. Sources holds one SourceWrapper per stored source, pairing the source
 * with its nuclide's name, looked up when the wrapper is built. Add and edit open AddSourceDialog
 * and reload the whole list only when the dialog returns true. Delete asks for confirmation first.
 * CanDelete follows whether a source is selected.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using ShewhartControlChart.Database.Model;
using ShewhartControlChart.Views;
using Source = ShewhartControlChart.Database.Model.Source;

namespace ShewhartControlChart.ViewModels
{
    public class SourcesViewModel : WindowViewModelBase
    {
        private SourceWrapper _selectedSource;
        private bool _canDelete;

        /// <summary>
        /// Always the same collection instance. Reload clears and refills it, so the bound list
        /// updates in place.
        /// </summary>
        public ObservableCollection<SourceWrapper> Sources { get; set; } = new ObservableCollection<SourceWrapper>() ;

        public SourcesViewModel()
        {
            Reload();
        }
        
        public SourceWrapper SelectedSource
        {
            get { return _selectedSource; }
            set
            {
                // CanDelete is true exactly when a wrapper is selected.
                SetProperty(ref _selectedSource, value, "SelectedSource");
                if (_selectedSource == null)
                {
                    CanDelete = false;
                    return;
                }
                CanDelete = true;
            }
        }

        public bool CanDelete
        {
            get { return _canDelete; }
            set { SetProperty(ref _canDelete, value, "CanDelete"); }
        }

        public System.Windows.Input.ICommand AddSourceCommand
        {
            get
            {
                return new DelegateCommand(a =>
                {
                    AddSourceDialog dialog = new AddSourceDialog() {Owner = Current, WindowStartupLocation = WindowStartupLocation.CenterOwner};
                    // GetValueOrDefault treats a null dialog result as false, so only an explicit
                    // true triggers a reload.
                    if (dialog.ShowDialog().GetValueOrDefault())
                        Reload();
                });
            }
        }

        public System.Windows.Input.ICommand DeleteSourceCommand
        {
            get
            {
                return new DelegateCommand(a =>
                {
                    if (SelectedSource == null)
                        return;
                    if (MessageBox.Show($"Вы действительно хотите удалить источник \"{SelectedSource}\"?", "Удалить источник",MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    {
                        // Reload then throws away every wrapper, including the selected one, and
                        // builds new ones from the database.
                        App.Database.Sources.Delete(SelectedSource.Source);
                        Reload();
                        OnPropertyChanged("Devices");
                    }
                });
            }
        }

        public System.Windows.Input.ICommand EditSourceCommand
        {
            get
            {
                return new DelegateCommand(a =>
                {                    
                    // The dialog receives the Source instance held by the selected wrapper, and a
                    // true result rebuilds the whole list.
                    AddSourceDialog dialog = new AddSourceDialog(SelectedSource.Source) { Owner = Current, WindowStartupLocation = WindowStartupLocation.CenterOwner };
                    if (dialog.ShowDialog().GetValueOrDefault())
                        Reload();
                });
            }
        }

        private void Reload()
        {
            Sources.Clear();
            // Each reload makes one Nuclide.Get call per source through the SourceWrapper
            // constructor.
            foreach (Source source in App.Database.Sources.GetAll())
            {
                Sources.Add(new SourceWrapper(source));
            }
        }
    }

    public class SourceWrapper
    {
        public SourceWrapper(Source source)
        {
            Source = source;
            // If no nuclide has the source's NuclideId, NuclideName stays null.
            Nuclide nuclide = App.Database.Nuclide.Get(source.NuclideId);
            if (nuclide != null)
                NuclideName = nuclide.Name;
        }
        
        public Source Source { get; set; }

        public string NuclideName { get; set; }
    }
}
