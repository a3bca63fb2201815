/*
 * Exposes a user list and the selected user as dependency properties so a parent view can bind
 * them. Both default to null and have no change callbacks, so the code-behind only holds the
 * values and the XAML uses them.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using ShewhartControlChart.Database.Model;

namespace ShewhartControlChart.Views.Controls
{
    /// <summary>
    ///     Логика взаимодействия для UserSelector.xaml
    /// </summary>
    public partial class UserSelector : UserControl
    {
        /// <summary>
        /// The metadata has no BindsTwoWayByDefault option, so a parent binding must set
        /// Mode=TwoWay to receive the selection back.
        /// </summary>
        public static readonly DependencyProperty SelectedUserProperty =
            DependencyProperty.Register(nameof(SelectedUser), typeof(User), typeof(UserSelector),
                new PropertyMetadata(null));

        /// <summary>
        /// Users has the type List&lt;User&gt;, so a binding source must supply that exact type or
        /// a subtype. Adding items to the same list raises no notification.
        /// </summary>
        public static readonly DependencyProperty UsersProperty =
            DependencyProperty.Register(nameof(Users), typeof(List<User>), typeof(UserSelector),
                new PropertyMetadata(null));

        public UserSelector()
        {
            InitializeComponent();
        }

        public User SelectedUser
        {
            get => (User)GetValue(SelectedUserProperty);
            set => SetValue(SelectedUserProperty, value);
        }

        public List<User> Users
        {
            get => (List<User>)GetValue(UsersProperty);
            set => SetValue(UsersProperty, value);
        }
    }
}
