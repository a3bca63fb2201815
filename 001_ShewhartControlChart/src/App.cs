/*
 * Sets up the app-wide static state that other code reads: the UI language, the open Database2 and
 * the computer id. Database2 gets its file path from Path, whose static constructor creates the
 * data folder on first use. User is not set here and stays null until other code assigns it.
 */
using System;
using System.Windows;
using FoxLearn.License;
using ShewhartControlChart.Database;
using ShewhartControlChart.Database.Model;

namespace ShewhartControlChart
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        public static Database2 Database;

        public static User User;
        
        public static string ComputerId;

        public App()
        {
            // Must run before any element exists, because bindings otherwise format numbers and
            // dates as en-US whatever the user's culture.
            FrameworkElement.LanguageProperty.OverrideMetadata(
                typeof(FrameworkElement),
                new FrameworkPropertyMetadata(
                    System.Windows.Markup.XmlLanguage.GetLanguage(
                        System.Globalization.CultureInfo.CurrentCulture.IetfLanguageTag)));
            
            Database = new Database2(Path.Database);
            // A failed open is shown to the user; startup continues and Database may be unopened.
            try
            {
                Database.Open();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }

            ComputerId = ComputerInfo.GetComputerId();
        }
    }
}
