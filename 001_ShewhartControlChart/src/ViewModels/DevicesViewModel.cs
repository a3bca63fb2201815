using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using ShewhartControlChart.Database.Model;
using ShewhartControlChart.Views;

namespace ShewhartControlChart.ViewModels
{
    /// <summary>
    /// Lists the devices and lets the user add or delete them. Selecting a device drives CanDelete.
    /// After a successful add or a confirmed delete, the whole list is reloaded from the database
    /// and change notification is raised by hand.
    /// </summary>
    public class DevicesViewModel : WindowViewModelBase
    {
        private Device _selectedDevice;
        private bool _canDelete;

        public DevicesViewModel()
        {
            Devices = App.Database.Devices.GetAll();
        }

        public List<Device> Devices { get; set; }

        public ICommand AddDeviceCommand => new DelegateCommand(AddDevice);

        public ICommand DeleteDeviceCommand => new DelegateCommand(DeleteDevice);

        public bool CanDelete
        {
            get => _canDelete;
            // CanDelete is not set anywhere else; it only follows SelectedDevice.
            set => SetProperty(ref _canDelete, value, nameof(CanDelete));
        }
        public Device SelectedDevice
        {
            get => _selectedDevice;
            // The setter keeps CanDelete in step with the selection: null turns it off, and any
            // device turns it on.
            set
            {
                SetProperty(ref _selectedDevice, value, nameof(SelectedDevice));

                if (_selectedDevice == null)
                {
                    CanDelete = false;
                    return;
                }

                CanDelete = true;
            }
        }

        private void AddDevice(object obj)
        {
            var dialog = new AddDeviceDialog
            {
                Owner = Current,
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            };

            // ShowDialog returns a nullable bool, so a cancelled or closed dialog (false or null)
            // leaves the list untouched.
            if (dialog.ShowDialog() == true)
            {
                Devices = App.Database.Devices.GetAll();
                // Devices has a plain setter without notification, so bound views refresh only
                // because of this call.
                OnPropertyChanged(nameof(Devices));
            }
        }

        private void DeleteDevice(object obj)
        {
            // The command can be invoked with nothing selected, so it returns quietly in that
            // case.
            if (SelectedDevice == null)
            {
                return;
            }

            // The device name in the prompt comes from Device.ToString.
            if (MessageBox.Show($"Вы действительно хотите удалить устройство \"{SelectedDevice}\"?", "Удалить устройство", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                App.Database.Devices.Delete(SelectedDevice);
                Devices = App.Database.Devices.GetAll();
                OnPropertyChanged(nameof(Devices));
            }
        }
    }
}
