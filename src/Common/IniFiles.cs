using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace WPF20201123.Common
{
    /// <summary>
    /// Reads and writes Config.ini in the application folder through the Windows profile API.
    /// </summary>
    public class IniFiles
    {
        private readonly string path = AppDomain.CurrentDomain.BaseDirectory + "Config.ini";

        [DllImport("kernel32")]
        private static extern bool WritePrivateProfileString(string section, string key, string val, string filePath);

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        /// <summary>
        /// Returns "" when the section or key is missing.
        /// </summary>
        public string IniReadValue(string section, string key)
        {
            StringBuilder temp = new StringBuilder(500);
            GetPrivateProfileString(section, key, "", temp, 500, path);
            return temp.ToString();
        }

        public void IniWriteValue(string section, string key, string value)
        {
            WritePrivateProfileString(section, key, value, path);
        }

        public bool ExistINIFile()
        {
            return File.Exists(path);
        }
    }
}
