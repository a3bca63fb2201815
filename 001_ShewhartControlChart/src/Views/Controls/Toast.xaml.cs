/*
 * Shows a message overlay that hides itself after a delay. Setting Message triggers the change
 * callback, which calls Show. Show fills the text, makes Gl visible and starts a timer. When the
 * timer fires, it stops itself and hides Gl on the UI thread. A click hides the overlay at once
 * but does not stop the timer.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using ShewhartControlChart.Properties;

namespace ShewhartControlChart.Views.Controls
{
    /// <summary>
    /// Логика взаимодействия для Toast.xaml
    /// </summary>
    public partial class Toast : UserControl
    {
        /// <summary>
        /// The callback runs only when the value actually changes, so assigning the same message
        /// twice in a row does not show it again.
        /// </summary>
        public static readonly DependencyProperty MessageProperty =
            DependencyProperty.Register(nameof(Message), typeof(string), typeof(Toast),
                new PropertyMetadata(null, PropertyChangedCallback));

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, not on the UI thread.
        /// </summary>
        private readonly System.Timers.Timer _timer = new System.Timers.Timer();

        public Toast()
        {
            InitializeComponent();
            // This default is overwritten by the interval that every Show call passes.
            _timer.Interval = 2000;
            _timer.Elapsed += timer_Elapsed;
        }

        /// <summary>
        ///     Сообщение
        /// </summary>
        public string Message
        {
            get => (string)GetValue(MessageProperty);
            set => SetValue(MessageProperty, value);
        }

        private static void PropertyChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var control = (Toast)sender;
            control.Show(e.NewValue as string);
        }

        /// <summary>
        ///     Тик таймера, спрятать сообщение
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            _timer.Stop();
            // Gl belongs to the UI thread, so the hide step is posted through the Dispatcher
            // instead of being done on the timer thread.
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
            {
                Gl.Visibility = Visibility.Collapsed;
            }));
        }

        /// <summary>
        ///     Показать сообщение
        /// </summary>
        /// <param name="description"></param>
        /// <param name="interval"></param>
        public void Show(string description, int interval = 2000)
        {
            DescriptionTxt.Text = description;
            Gl.Visibility = Visibility.Visible;
            // Setting Interval on a running System.Timers.Timer restarts the countdown, so a new
            // message shown while one is visible still gets its full time. For example, a call
            // with interval 5000 keeps the overlay visible for about 5 seconds.
            _timer.Interval = interval;
            _timer.Start();
        }

        /// <summary>
        ///     Клик по сообщению
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Border_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Спрятать сообщение
            Gl.Visibility = Visibility.Collapsed;
        }
    }
}
