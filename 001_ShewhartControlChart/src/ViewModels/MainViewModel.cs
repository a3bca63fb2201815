/*
 * Coordinates the main window. For the user chosen in the selector, it builds three view models
 * per control group: a ControlGroupViewModel page, a WeekDataViewModel and a ReportsViewModel.
 * Selecting a page picks the week and report view models whose Id equals that page's Id. Setting
 * SelectedUser, in the constructor or after a menu dialog closes, clears these lists and rebuilds
 * them from the database. A week update reloads every chart page. Non-admins see the week panel
 * and admins see the user selector.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using ShewhartControlChart.Database.Model;
using ShewhartControlChart.Database.Report.Xps;
using ShewhartControlChart.ViewModels.Controls;
using ShewhartControlChart.Views;

namespace ShewhartControlChart.ViewModels
{
    public class MainViewModel : WindowViewModelBase
    {
        private IPageViewModel _currentPageViewModel;
        /// <summary>
        /// Created on first access by PageViewModels and never replaced, so bindings to the
        /// collection survive each rebuild. Only this list is observable; the week and report lists
        /// are plain lookups used by ChangeViewModel.
        /// </summary>
        private ObservableCollection<IPageViewModel> _pageViewModels;
        private IPageViewModel _selectedPage;
        private IPageViewModel _currentWeekPageViewModel;
        private List<IPageViewModel> _weekViewModels;
        private List<IPageViewModel> _reportViewModels;
        private IPageViewModel _currentReportViewModel;
        private List<User> _users;
        private User _selectedUser;

        public MainViewModel()
        {
            // User is the logged-in account and does not change here. SelectedUser decides whose
            // data is shown; it starts as that same account, found by Id in the newly loaded list.
            User = App.User;
            Users = App.Database.Users.GetAll();
            SelectedUser = Users.Find(u => u.Id == User.Id);
        }

        public List<User> Users
        {
            get { return _users; }
            set { SetProperty(ref _users, value, "Users"); }
        }

        public User SelectedUser
        {
            get { return _selectedUser; }
            set
            {
                SetProperty(ref _selectedUser, value, "SelectedUser");                
                // ResetViewModels runs on every set, even when SetProperty sees no change.
                // Assigning SelectedUser is therefore also the way to rebuild all pages.
                ResetViewModels(value);
            }
        }

        private void ResetViewModels(User user)
        {
            // Handlers are detached before the lists are cleared, so discarded WeekDataViewModels
            // no longer call WeekDataViewModelUpdated.
            foreach (IPageViewModel weekViewModel in WeekViewModels)
            {
                ((WeekDataViewModel) weekViewModel).Updated -= WeekDataViewModelUpdated;
            }
            PageViewModels.Clear();
            WeekViewModels.Clear();
            ReportViewModels.Clear();

            // A null user leaves all three lists empty.
            if (user == null)
                return;

            // Each control group adds one entry to each list, in the same order and all carrying
            // the group's Id. ChangeViewModel pairs them by that Id. The user passed in is the
            // selected user, not necessarily the one logged in.
            foreach (var controlGroup in App.Database.ControlGroup.GetAll())
            {
                PageViewModels.Add(new ControlGroupViewModel(controlGroup, user));
                ReportViewModels.Add(new ReportsViewModel(controlGroup, user));
                var vm = new WeekDataViewModel(controlGroup, user);
                vm.Updated += WeekDataViewModelUpdated;
                WeekViewModels.Add(vm);
            }

        }

        /// <summary>
        /// An update from any week view model reloads every chart page, not only the page for its
        /// own group.
        /// </summary>
        private void WeekDataViewModelUpdated(object sender, System.EventArgs e)
        {
            foreach (IPageViewModel viewModel in PageViewModels)
            {
                ((ControlGroupViewModel) viewModel).Reload();
            }
        }

        public User User { get; private set; }

        public IPageViewModel SelectedPage 
        {
            get
            {
                return _selectedPage;
            }
            set
            {
                // Reselecting the current page is ignored. Otherwise the current views are
                // switched before SelectedPage sends its notice.
                if (_selectedPage == value)
                {
                    return;
                }
                _selectedPage = value;
                ChangeViewModel(_selectedPage);
                OnPropertyChanged("SelectedPage");
            }
        }

        public ObservableCollection<IPageViewModel> PageViewModels
        {
            get
            {
                return _pageViewModels ?? (
                    _pageViewModels = new ObservableCollection<IPageViewModel>());
            }
        }

        public List<IPageViewModel> WeekViewModels
        {
            get
            {
                return _weekViewModels ?? (
                    _weekViewModels = new List<IPageViewModel>());
            }
        }

        public List<IPageViewModel> ReportViewModels
        {
            get
            {
                return _reportViewModels ?? (
                    _reportViewModels = new List<IPageViewModel>());
            }
        }

        public IPageViewModel CurrentPageViewModel
        {
            get
            {
                return _currentPageViewModel;
            }
            set
            {
                if (_currentPageViewModel != value)
                {
                    _currentPageViewModel = value;
                    OnPropertyChanged("CurrentPageViewModel");
                }
            }
        }

        public IPageViewModel CurrentWeekPageViewModel
        {
            get
            {
                return _currentWeekPageViewModel;
            }
            set
            {
                SetProperty(ref _currentWeekPageViewModel, value, "CurrentWeekPageViewModel");                
            }
        }

        public IPageViewModel CurrentReportViewModel
        {
            get
            {
                return _currentReportViewModel;
            }
            set
            {
                SetProperty(ref _currentReportViewModel, value, "CurrentReportViewModel");
            }
        }

        public ICommand QuitCommand
        {
            get
            {
                return new DelegateCommand(Quit);
            }
        }

        public ICommand MenuCommand
        {
            get { return new DelegateCommand(MenuCall); }
        }

        public Visibility WeekVisibility
        {
            // Both visibilities depend on the logged-in User, not on SelectedUser, and they are
            // always opposite.
            get { return User.Role != Role.Admin ? Visibility.Visible : Visibility.Collapsed; }
        }

        public Visibility UserSelectorVisibility
        {
            get { return User.Role != Role.Admin ? Visibility.Collapsed : Visibility.Visible; }
        }

        private void ChangeViewModel(IPageViewModel viewModel)
        {
            // A page is accepted only if it is in PageViewModels. A null selection, or one from
            // before a rebuild, clears all three current views.
            CurrentPageViewModel = PageViewModels.FirstOrDefault(vm => vm == viewModel);
            if (CurrentPageViewModel == null)
            {
                CurrentWeekPageViewModel = null;
                CurrentReportViewModel = null;
                return;
            }
                // Week and report views are matched by group Id. If nothing matches,
                // FirstOrDefault returns null for that view.
                CurrentWeekPageViewModel = WeekViewModels.FirstOrDefault(vm => vm.Id == CurrentPageViewModel.Id);
                CurrentReportViewModel = ReportViewModels.FirstOrDefault(vm => vm.Id == CurrentPageViewModel.Id);
            
        }

        private void Quit(object obj)
        {
            new LoginView() {Width = Current.Width, Height = Current.Height, WindowState = Current.WindowState, Left = Current.Left, Top = Current.Top}.Show();
            Close();
        }

        private void MenuCall(object obj)
        {
            Window window = null;

            // The parameter must be a string. An unknown name opens nothing and also skips the
            // refresh below.
            switch ((string) obj)
            {
                case "Users":
                    window = new UsersView();
                    break;
                case "Devices":
                    window = new DevicesView();
                    break;
                case "Sources":
                    window = new SourcesView();
                    break;
                case "Groups":
                    window = new GroupsView();
                    break;
                case "AboutView":
                    window = new AboutView();
                    break;
                case "Company":
                    window = new CompanyView();
                    break;
            }
            if (window == null)
                return;
            window.Owner = Current;
            window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            // ShowDialog blocks until the dialog closes, so the refresh below sees any users,
            // devices, sources or groups changed in it.
            window.ShowDialog();
            // The new list drops the selector's choice, so the user picked before is found in it
            // again by id; setting SelectedUser rebuilds the pages.
            long? selectedId = SelectedUser?.Id;
            Users = App.Database.Users.GetAll();
            SelectedUser = Users.Find(u => u.Id == selectedId);
        }
    }
}
