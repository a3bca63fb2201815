/*
 * A TextBox that pushes its Text to the binding source when Return is pressed, so a value can be
 * committed without moving focus away.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ShewhartControlChart.Views.Controls
{
    public class SubmitTextBox : TextBox
    {
        public SubmitTextBox()
        {
            PreviewKeyDown += SubmitTextBox_PreviewKeyDown;
        }

        private void SubmitTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // When Text has no binding the expression is null, and the ?. makes pressing
                // Return do nothing.
                var bindingExpression = GetBindingExpression(TextProperty);
                bindingExpression?.UpdateSource();
            }
        }
    }
}
