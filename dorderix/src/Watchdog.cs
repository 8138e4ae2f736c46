using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Microsoft.Win32;

namespace dorderix
{
    class Watchdog
    {
        static void Main(string[] args)
        {
            var lockFile = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Mitanix"), ".lock");

            if (!File.Exists(lockFile))
            {
                // With no lock file there is no process to wait for, so the menu entry is turned
                // off at once.
                SetCtxMenu("LegacyDisable", "");
                return;
            }

            var pid = int.Parse(File.ReadAllText(lockFile).Trim());
            try
            {
                // The loop also ends if the ID now belongs to a process whose name lacks
                // "mitanix". An exited process makes GetProcessById throw, which lands in the
                // empty catch.
                while (Process.GetProcessById(pid).ProcessName.ToLower().Contains("mitanix"))
                {
                    Thread.Sleep(3000);
                }
            }
            catch (Exception) { }

            SetCtxMenu("LegacyDisable", "");
        }

        public static void SetCtxMenu(string key, string value)
        {
            GetCtxMenu().SetValue(key, value);
        }

        public static RegistryKey GetCtxMenu()
        {
            // Opened writable so SetValue can write the LegacyDisable value.
            return Registry.ClassesRoot.OpenSubKey("*\\shell\\Mitanix", true);
        }
    }
}
