/*
 * Lets the user pick a SQLite database and a tab-separated text file, then imports each line of
 * that file as a Val record tied to a chosen control group and user. Picking the database opens a
 * connection, kept in a field, and loads its user and group lists. Picking the text file only
 * stores its path. The import command does nothing until a path, a database, a group and a user
 * are all set, so both files must be chosen first.
 */
using Microsoft.Win32;
using ShewhartControlChart.Database;
using ShewhartControlChart.Database.Model;
using ShewhartControlChart.ViewModels;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Input;

namespace CsvToDatabase.ViewModels
{
    
    public class MainViewModel : ViewModelBase
    {
        private string _csvPath;
        private string _dbPath;
        private Database2 _database;
        private List<ControlGroup> _groups;
        private ControlGroup _selectedGroup;
        private List<User> _users;
        private User _selectedUser;
        public string DbPath { get => _dbPath; set => SetProperty(ref _dbPath, value); }
        public string CsvPath { get => _csvPath; set => SetProperty(ref _csvPath, value); }
        public List<ControlGroup> Groups { get => _groups; set => SetProperty(ref _groups, value); }
        public ControlGroup SelectedGroup { get => _selectedGroup; set => SetProperty(ref _selectedGroup, value); }
        public List<User> Users { get => _users; set => SetProperty(ref _users, value); }
        public User SelectedUser { get => _selectedUser; set => SetProperty(ref _selectedUser, value); }
        public ICommand SelectDbCommand
        {
            // Each read of the property builds a new DelegateCommand, but the lambda reads the
            // fields only when it runs, so it always sees the current state.
            get => new DelegateCommand(
                        (o) =>
                        {
                            var dialog = new OpenFileDialog() { Filter = "SQLite(*.sqlite) | *.sqlite" };
                            if (dialog.ShowDialog() == true)
                            {
                                DbPath = dialog.FileName;
                                // The previous connection is closed before the field is replaced,
                                // because once overwritten it can no longer be reached to close
                                // it.
                                if (_database != null && _database.IsOpen)
                                {
                                    _database.Close();
                                }
                                _database = new Database2(DbPath);
                                _database.Open();
                                Users = _database.Users.GetAll();
                                Groups = _database.ControlGroup.GetAll();
                                // The old database's choice is dropped first, so with an empty
                                // table the selection stays null, and that holds back the import.
                                SelectedGroup = null;
                                SelectedUser = null;
                                // The first entry is preselected so an import can start at once;
                                // with groups [A, B], SelectedGroup becomes A.
                                if (Groups.Count > 0)
                                {
                                    SelectedGroup = Groups[0];
                                }
                                if (Users.Count > 0)
                                {
                                    SelectedUser = Users[0];
                                }
                            }
                        });
        }
        public ICommand SelectCsvCommand
        {
            get => new DelegateCommand(
                        (o) =>
                        {
                            // Only the path is stored here; the file is not opened until the
                            // import runs.
                            var dialog = new OpenFileDialog() { Filter = "Tab Separated Value(*.txt) | *.txt" };
                            if (dialog.ShowDialog() == true)
                            {
                                CsvPath = dialog.FileName;
                            }
                        });
        }
        public ICommand ImportCommand
        {
            get => new DelegateCommand((o) =>
            {
                // When anything is missing the command returns silently, with no message to the
                // user.
                if (string.IsNullOrEmpty(CsvPath) || _database == null || SelectedGroup == null || SelectedUser == null)
                {
                    return;
                }
                using (StreamReader sr = new StreamReader(CsvPath))
                {
                    while (!sr.EndOfStream)
                    {
                        var line = sr.ReadLine();
                        // Each line needs at least three tab-separated columns: column 0 is a
                        // day.month.year date, column 1 is ignored, and column 2 is a number with
                        // a dot as decimal separator ("12.5" gives 12.5, while "12,5" throws). A
                        // blank or malformed line throws and stops the loop.
                        var items = line.Split('\t');
                        var time = System.DateTime.ParseExact(items[0], "dd.MM.yyyy", null);
                        var value = double.Parse(items[2], CultureInfo.InvariantCulture);
                        // Every row gets the ids of the currently selected group and user.
                        _database.ValController.Add(new Val()
                        {
                            Time = time,
                            GroupId = SelectedGroup.Id,
                            UserId = SelectedUser.Id,
                            Value = value
                        });
                    }
                    // The message is shown only when the whole file has been read without an
                    // exception.
                    System.Windows.MessageBox.Show("Завершено");
                }
            });
        }
    }
}
