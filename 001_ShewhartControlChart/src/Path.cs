/*
 * Builds the app-data file paths once, in a static constructor that runs on first use of Path, and
 * creates their folder so later file opens find it.
 */
using System;
using System.IO;

namespace ShewhartControlChart
{
    public class Path
    {
        private static readonly string folder;
        public static string Database;
        public static string License;

        static Path()
        {
            folder = System.IO.Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                "Alvevan",
                "VKK");
            Database = System.IO.Path.Combine(folder, "database.sqlite");
            License = System.IO.Path.Combine(folder, "Key.lic");
            // Does nothing if the folder already exists.
            Directory.CreateDirectory(folder);
        }
    }
}
