using System;
using System.IO;

namespace ShewhartControlChart
{
    public class Path
    {
        private static readonly string paths;
        public static string Database;
        public static string License;

        /// <summary>
        /// Runs once on first use of Path, so the folder exists before the database or license file
        /// is touched.
        /// </summary>
        static Path()
        {
            paths = System.IO.Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                "Alvevan",
                "VKK");
            Database = System.IO.Path.Combine(paths, "database.sqlite");
            License = System.IO.Path.Combine(paths, "Key.lic");
            // CreateDirectory does nothing when the folder already exists.
            Directory.CreateDirectory(paths);
        }
    }
}
