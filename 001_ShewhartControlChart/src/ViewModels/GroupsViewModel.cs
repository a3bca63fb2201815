/*
 * Lists the control groups for display and editing. Each GroupViewModel wraps one ControlGroup,
 * and its Name setter saves to the database immediately. After a successful add or a confirmed
 * delete, Groups is rebuilt from the database with one wrapper per group, and notification is
 * raised by hand because the setters do not raise it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using ShewhartControlChart.Database.Model;
using ShewhartControlChart.Views;

namespace ShewhartControlChart.ViewModels
{
    public class GroupsViewModel : WindowViewModelBase
    {
        public class GroupViewModel
        {
            /// <summary>
            /// The device and source are fetched once per wrapper, so Device and Source show the
            /// state at the time the wrapper was constructed. Rebuilding Groups fetches them again.
            /// </summary>
            private readonly Device _device;
            private readonly Source _source;

            public GroupViewModel(ControlGroup group)
            {
                Group = group;
                _device = App.Database.Devices.Get(Group.DeviceId);
                _source = App.Database.Sources.Get(Group.SourceId);
            }

            public ControlGroup Group { get; private set; }

            public string Name
            {
                get { return Group.Name; }
                // Every assignment writes to the database straight away. There is no OK or Cancel
                // step for renames.
                set
                {
                    Group.Name = value;
                    App.Database.ControlGroup.Update(Group);
                }
            }

            /// <summary>
            /// Device and Source display text comes from ToString on the looked-up records.
            /// </summary>
            public string Device => _device.ToString();

            public string Source => _source.ToString();

            public string Units => Group.Units;

            public DateTime MeasTime => Group.MeasTime;
        }

        public GroupsViewModel()
        {
            Groups = new List<GroupViewModel>();
            foreach (var group in App.Database.ControlGroup.GetAll())
            {   
                Groups.Add(new GroupViewModel(group));
            }
        }

        public List<GroupViewModel> Groups { get; set; }

        /// <summary>
        /// SelectedGroup raises no change notification. The view sets it and the commands only read
        /// it.
        /// </summary>
        public GroupViewModel SelectedGroup { get; set; }

        public ICommand AddGroupCommand => new DelegateCommand(o =>
        {
            var dlg = new AddControlGroupDialog
            {
                Owner = Current,
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            };

            if (dlg.ShowDialog() == true)
            {
                // Rebuilding creates new wrappers, which means two extra lookups for every group.
                Groups = App.Database.ControlGroup.GetAll().Select(g => new GroupViewModel(g)).ToList();
                OnPropertyChanged(nameof(Groups));
            }
        });

        public ICommand DeleteCommand => new DelegateCommand(o =>
        {
            if (SelectedGroup == null)
            {
                return;
            }

            if (MessageBox.Show($"Вы действительно хотите удалить группу \"{SelectedGroup.Name}\"?", "Удалить группу",
                    MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                App.Database.ControlGroup.Delete(SelectedGroup.Group);
                // The list is re-read after deletion rather than having one item removed, so it
                // always matches what the database now returns.
                Groups = App.Database.ControlGroup.GetAll().Select(g => new GroupViewModel(g)).ToList();
                OnPropertyChanged(nameof(Groups));
            }
        });
    }
}
