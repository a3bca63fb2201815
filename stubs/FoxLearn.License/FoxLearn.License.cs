// Stand-in for the FoxLearn.License library, which no package registry here serves. It holds only
// what the program calls. It makes no keys and accepts none: ValidKey refuses every key, so the
// licence window is never passed with it. Put the real library in its place to license the program.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace FoxLearn.License
{
    public static class ComputerInfo
    {
        /// <summary>
        /// An id computed from this machine's own name, processor count and operating system.
        /// </summary>
        public static string GetComputerId()
        {
            var properties = $"{Environment.MachineName}|{Environment.ProcessorCount}|{Environment.OSVersion}";
            var hash = SHA256.HashData(Encoding.UTF8.GetBytes(properties));
            return Convert.ToHexString(hash, 0, 10);
        }
    }

    public enum LicenseType
    {
        TRIAL
    }

    public class KeyValuesClass
    {
        public LicenseType Type { get; set; }
        public DateTime Expiration { get; set; }
    }

    public class LicenseInfo
    {
        public string ProductKey { get; set; }
        public string FullName { get; set; }
        public int Day { get; set; }
        public int Month { get; set; }
        public int Year { get; set; }
    }

    public class KeyManager
    {
        /// <summary>
        /// Keys would be checked against this computer's id; the stand-in checks none.
        /// </summary>
        public KeyManager(string computerId)
        {
        }

        /// <summary>
        /// The stand-in can check no key, so every key is refused.
        /// </summary>
        public bool ValidKey(ref string key)
        {
            return false;
        }

        public bool DisassembleKey(string key, ref KeyValuesClass keyValues)
        {
            return false;
        }

        public void SaveSuretyFile(string path, LicenseInfo license)
        {
            File.WriteAllLines(path, new[]
            {
                license.ProductKey, license.FullName,
                license.Day.ToString(), license.Month.ToString(), license.Year.ToString()
            });
        }

        /// <summary>
        /// Where there is no file yet the licence is left empty.
        /// </summary>
        public void LoadSuretyFile(string path, ref LicenseInfo license)
        {
            if (!File.Exists(path))
            {
                return;
            }

            var lines = File.ReadAllLines(path);
            license.ProductKey = lines[0];
            license.FullName = lines[1];
            license.Day = int.Parse(lines[2]);
            license.Month = int.Parse(lines[3]);
            license.Year = int.Parse(lines[4]);
        }
    }
}
