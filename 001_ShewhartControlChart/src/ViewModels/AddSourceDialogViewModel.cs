/*
 * Backs one dialog used both to add and to edit a source. Passing a Source selects edit mode, and
 * passing null creates a new Source. The constructor fills Nuclides from the database. On OK, the
 * chosen nuclide's id is copied onto the source before it is updated or inserted.
 */
using System;
using System.Collections.Generic;
using ShewhartControlChart.Database.Model;

namespace ShewhartControlChart.ViewModels
{
    public class AddSourceDialogViewModel : WindowViewModelBase
    {
        /// <summary>
        /// Fixed at construction. It decides whether defaults are applied here and whether Ok calls
        /// Update or Add.
        /// </summary>
        private bool _isEdit;

        public List<Nuclide> Nuclides { get; private set; } = new List<Nuclide>();

        public AddSourceDialogViewModel(Source source = null)
        {
            _isEdit = source != null;
            Source = source ?? new Source();
            SourceTypes = new List<NuclideTypes>() { NuclideTypes.Alpha, NuclideTypes.Beta, NuclideTypes.Gamma };
            // Only a new source gets today's release date and Gamma, SourceTypes[2], as its type.
            // An edited source keeps its stored values.
            if (!_isEdit)
            {
                Source.ReleaseDate = DateTime.Today;
                Source.Type = SourceTypes[2];
            }

            OkCommand = new DelegateCommand(Ok);
            CancelCommand = new DelegateCommand(Cancel);

            // Nuclides must be filled before the edit-mode lookup below, because that lookup
            // searches this list. If no loaded nuclide has the source's id, Find returns null and
            // nothing is preselected.
            foreach (Nuclide nuclide in App.Database.Nuclide.GetAll())
            {
                Nuclides.Add(nuclide);
            }
            // An edit starts with the source's own nuclide selected.
            if (_isEdit)
                SelectedNuclide = Nuclides.Find(n => n.Id == Source.NuclideId);
        }
        
        public List<NuclideTypes> SourceTypes { get; private set; }

        public Nuclide SelectedNuclide { get; set; }

        public Source Source { get; private set; }

        public System.Windows.Input.ICommand OkCommand { get; private set; }
        public System.Windows.Input.ICommand CancelCommand { get; private set; }

        private void Ok(object obj)
        {
            // OK does nothing until a nuclide is selected, since its id is written onto the source here.
            if (SelectedNuclide == null)
                return;
            Source.NuclideId = SelectedNuclide.Id;
            if (_isEdit)
            {
                App.Database.Sources.Update(Source);
            }
            else
            {
                App.Database.Sources.Add(Source);
            }
            
            DialogResult = true;
        }

        private void Cancel(object obj)
        {
            DialogResult = false;
        }
    }
}
