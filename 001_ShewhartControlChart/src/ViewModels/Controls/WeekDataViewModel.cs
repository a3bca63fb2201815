/*
 * Holds one week of five daily readings for a control group and user and decides which day may be
 * edited. The constructor takes the user's measurement count modulo 5 to place the latest readings
 * in the current week. It then lets the user correct today's reading or enter the next day. Every
 * assignment to a day property writes a value dated today through the Val controller and raises
 * Updated. ChangeCommand collects that value from a small dialog near the mouse.
 */
using System;
using System.Windows;
using System.Windows.Input;
using ShewhartControlChart.Database.Model;
using ShewhartControlChart.Views;

namespace ShewhartControlChart.ViewModels.Controls
{
    public class WeekDataViewModel : ViewModelBase, IPageViewModel
    {
        private readonly ControlGroup _group;
        private readonly User _user;

        public event EventHandler Updated;

        public WeekDataViewModel(ControlGroup group, User user)
        {
            _group = group;
            _user = user;
            var today = DateTime.Today;

            // For example, seven stored measures give 7 % 5 = 2, so Monday and Tuesday are filled
            // from the two latest values.
            var count = App.Database.ValController.GetCountMeasures(_group.Id, _user.Id) % 5;
            if (count == 0)
            {
                // A remainder of 0 means either a full week or no data; both load up to five
                // values and are told apart by the list length below.
                count = 5;
            }
            // The day mapping below treats list[0] as the latest value, so the last index is
            // Monday.
            var list = App.Database.ValController.GetNValues(_group.Id, _user.Id, count);
            switch (count)
            {
                // A full week whose latest value is from today stays open on Friday; otherwise a
                // new week starts with zeros and Monday editable.
                case 5:
                    // Writing the backing fields rather than the properties keeps construction
                    // from saving anything to the database.
                    if (list.Count > 0)
                    {
                        if (today == list[0].Time)
                        {
                            EditableFriday = true;
                            _monday = list[4].Value;
                            _tuesday = list[3].Value;
                            _wednesday = list[2].Value;
                            _thursday = list[1].Value;
                            _friday = list[0].Value;
                        }
                        else
                        {
                            EditableMonday = true;
                            _monday = 0;
                            _tuesday = 0;
                            _wednesday = 0;
                            _thursday = 0;
                            _friday = 0;
                        }
                    }
                    else
                    {
                        EditableMonday = true;
                    }

                    break;
                case 1:
                    _monday = list[0].Value;
                    // In each partial week, a latest value dated today keeps that day editable;
                    // otherwise the next day opens for today's reading.
                    if (today == list[0].Time)
                    {
                        EditableMonday = true;
                    }
                    else
                    {
                        EditableTuesday = true;
                    }

                    break;
                case 2:
                    _monday = list[1].Value;
                    _tuesday = list[0].Value;
                    if (today == list[0].Time)
                    {
                        EditableTuesday = true;
                    }
                    else
                    {
                        EditableWednesday = true;
                    }

                    break;
                case 3:
                    _monday = list[2].Value;
                    _tuesday = list[1].Value;
                    _wednesday = list[0].Value;
                    if (today == list[0].Time)
                    {
                        EditableWednesday = true;
                    }
                    else
                    {
                        EditableThursday = true;
                    }

                    break;
                case 4:
                    _monday = list[3].Value;
                    _tuesday = list[2].Value;
                    _wednesday = list[1].Value;
                    _thursday = list[0].Value;
                    if (today == list[0].Time)
                    {
                        EditableThursday = true;
                    }
                    else
                    {
                        EditableFriday = true;
                    }

                    break;
            }
        }

        public string Name => _group.Name;

        public long Id => _group.Id;

        public string Units => _group.Units;

        private double _monday;
        /// <summary>
        /// Every day setter saves the value under today's date, whichever day it is bound to, and
        /// saves even when SetProperty sees no change.
        /// </summary>
        public double Monday { 
            get => _monday;
            set
            {
                SetProperty(ref _monday, value);
                UpdateValue(_monday, DateTime.Today);
            }
        }

        private double _tuesday;
        public double Tuesday
        {
            get => _tuesday;
            set
            {
                SetProperty(ref _tuesday, value);
                UpdateValue(_tuesday, DateTime.Today);
            }
        }

        private double _wednesday;
        public double Wednesday
        {
            get => _wednesday;
            set
            {
                SetProperty(ref _wednesday, value);
                UpdateValue(_wednesday, DateTime.Today);
            }
        }

        private double _thursday;
        public double Thursday
        {
            get => _thursday;
            set
            {
                SetProperty(ref _thursday, value);
                UpdateValue(_thursday, DateTime.Today);
            }

        }

        private double _friday;
        public double Friday
        {
            get => _friday;
            set
            {
                SetProperty(ref _friday, value);
                UpdateValue(_friday, DateTime.Today);
            }
        }

        public bool EditableMonday { get; set; }
        public bool EditableTuesday { get; set; }
        public bool EditableWednesday { get; set; }
        public bool EditableThursday { get; set; }
        public bool EditableFriday { get; set; }

        /// <summary>
        /// Looks up the value for group, user and time and creates the row first if it is missing,
        /// taking the Id that Add returns. The update then stores the value, so there is at most
        /// one value per day from here.
        /// </summary>
        void UpdateValue(double value, DateTime time)
        {
            var val = App.Database.ValController.FromGroupUserTime(_group.Id, _user.Id, time);
            if (val == null)
            {
                val = new Val
                {
                    GroupId = _group.Id,
                    UserId = _user.Id,
                    Time = time
                };
                val.Id = App.Database.ValController.Add(val);
            }

            val.Value = value;
            App.Database.ValController.Update(val);
            // Raised after every save, including a save of the unchanged value.
            Updated?.Invoke(this, EventArgs.Empty);
        }
        
        /// <summary>
        /// A new command object is built on each get; the parameter names the day as a string.
        /// </summary>
        public ICommand ChangeCommand => new DelegateCommand(o =>
        {
            // The dialog is placed 20 units below and 60 to the left of the mouse, converted to
            // screen coordinates from the main window.
            var mousePos = Application.Current.MainWindow.PointToScreen(Mouse.GetPosition(Application.Current.MainWindow));
            var dialog = new EditTextDialog
            {
                SizeToContent = SizeToContent.WidthAndHeight,
                Top = mousePos.Y + 20,
                Left = mousePos.X - 60,
                Title = "Значение",
                WindowStyle = WindowStyle.ToolWindow
            };
            switch ((string)o)
            {
                case "Monday":
                    dialog.ResponseText = Monday.ToString();
                    break;
                case "Tuesday":
                    dialog.ResponseText = Tuesday.ToString();
                    break;
                case "Wednesday":
                    dialog.ResponseText = Wednesday.ToString();
                    break;
                case "Thursday":
                    dialog.ResponseText = Thursday.ToString();
                    break;
                case "Friday":
                    dialog.ResponseText = Friday.ToString();
                    break;
            }
            // Parsing uses the current culture; a cancelled dialog or unparsable text leaves the
            // value and the database untouched.
            if (dialog.ShowDialog() == true && double.TryParse(dialog.ResponseText, out var value))
            {
                // Assigning through the property both notifies the view and saves the value via
                // UpdateValue.
                switch ((string)o)
                {
                    case "Monday":
                        Monday = value;
                        break;
                    case "Tuesday":
                        Tuesday = value;
                        break;
                    case "Wednesday":
                        Wednesday = value;
                        break;
                    case "Thursday":
                        Thursday = value;
                        break;
                    case "Friday":
                        Friday = value;
                        break;
                }
            }
        });
    }
}
