/*
 * Backs the add-device dialog. It edits a new Device that defaults to today's release date and the
 * Gamma type, inserts it on OK and sets DialogResult to true. Cancel sets DialogResult to false
 * without touching the database.
 */
using System;
using System.Collections.Generic;
using ShewhartControlChart.Database.Model;

namespace ShewhartControlChart.ViewModels
{
    public class AddDeviceDialogViewModel : WindowViewModelBase
    {
        public AddDeviceDialogViewModel()
        {
            DeviceTypes = new List<NuclideTypes>() {NuclideTypes.Alpha, NuclideTypes.Beta, NuclideTypes.Gamma};
            // DeviceTypes[2] is Gamma, the third entry in the list built just above.
            Device = new Device() {ReleaseDate = DateTime.Today, Type = DeviceTypes[2],};
            OkCommand = new DelegateCommand(Ok);
            CancelCommand = new DelegateCommand(Cancel);
        }

        public List<NuclideTypes> DeviceTypes { get; private set; }
        public  Device Device { get; private set; }

        public System.Windows.Input.ICommand OkCommand { get; private set; }
        public System.Windows.Input.ICommand CancelCommand { get; private set; }

        private void Ok(object obj)
        {
            App.Database.Devices.Add(Device);
            DialogResult = true;
        }

        private void Cancel(object obj)
        {
            DialogResult = false;
        }
    }
}
