/*
 * Turns the standard WPF date picker into a year picker. On opening it starts the calendar popup
 * at decade view. When the user drills down from there, it stores 1 January of the chosen year and
 * closes the popup.
 */
using System;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace ShewhartControlChart.Ui;

public class YearDatePicker : DatePicker
{
    protected override void OnCalendarOpened(System.Windows.RoutedEventArgs e)
    {
        // The popup is found by its template part name, so this depends on the DatePicker template
        // keeping a part called PART_Popup.
        var popup = Template.FindName("PART_Popup", this) as Popup;
        if (popup != null && popup.Child is Calendar calendar)
        {
            calendar.DisplayMode = CalendarMode.Decade;
        }
        // Detached first, so a popup closed without a choice leaves no second handler behind.
        ((Calendar)popup.Child).DisplayModeChanged -= Calendar_DisplayModeChanged;
        ((Calendar)popup.Child).DisplayModeChanged += Calendar_DisplayModeChanged;
    }

    /// <summary>
    /// Fires when the user clicks a year in decade view; forcing Year mode and then taking
    /// DisplayDate.Year turns any pick into 1 January of that year.
    /// </summary>
    private void Calendar_DisplayModeChanged(object sender, CalendarModeChangedEventArgs e)
    {
        var popup = Template.FindName("PART_Popup", this) as Popup;
        if (popup != null && popup.Child is Calendar calendar)
        {
                calendar.DisplayMode = CalendarMode.Year;
            // Only a click on an open drop-down commits a date, so mode changes made while the
            // popup is closed change nothing.
            if (IsDropDownOpen)
            {
                    SelectedDate = new DateTime(calendar.DisplayDate.Year, 1, 1);
                IsDropDownOpen = false;
                // Detaching here pairs with the attach in OnCalendarOpened, so each opening has
                // exactly one handler.
                calendar.DisplayModeChanged -= Calendar_DisplayModeChanged;
            }
        }
    }
}
