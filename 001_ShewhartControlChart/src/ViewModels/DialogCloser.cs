/*
 * Defines an attached DialogResult property so a view model can close its dialog through a
 * binding. When the attached value on a Window changes, the callback copies it into
 * Window.DialogResult.
 */
using System.Windows;

namespace ShewhartControlChart.ViewModels
{
    public static class DialogCloser
    {
        public static readonly DependencyProperty DialogResultProperty =
            DependencyProperty.RegisterAttached(
                "DialogResult",
                typeof(bool?),
                typeof(DialogCloser),
                new PropertyMetadata(DialogResultChanged));

        private static void DialogResultChanged(
            DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            var window = d as Window;
            // A change on anything other than a Window is ignored. Setting Window.DialogResult on
            // a window shown with ShowDialog closes that window.
            if (window != null)
                window.DialogResult = e.NewValue as bool?;
        }
        public static void SetDialogResult(Window target, bool? value)
        {
            target.SetValue(DialogResultProperty, value);
        }
    }
}
