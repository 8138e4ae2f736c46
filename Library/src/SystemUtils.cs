/*
 * Small desktop helpers: opening a web link in the default handler, posting work to the WPF UI
 * thread, finding the user's Downloads folder, and reading the Windows product name. The folder
 * and name lookups fall back to fixed defaults when the registry read fails.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Threading;
using Microsoft.Win32;

namespace Library
{
    public static class SystemUtils
    {
        public static void OpenBrowser(string url)
        {
            // Only strings starting with "http", which includes "https", reach Process.Start;
            // anything else is ignored, and a null url throws.
            if (url.StartsWith("http"))
            {
                Process.Start(url);
            }
        }

        public static void RunOnUiThread(Action action)
        {
            // BeginInvoke queues the action and returns at once, so the action may not have run
            // yet.
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, action);
        }

        public static string GetDownloadsFolder()
        {
            try
            {
                // A missing key or value throws here and falls through to the default path below.
                return Registry.CurrentUser
                    .OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\User Shell Folders", true)
                    .GetValue("{374DE290-123F-4565-9164-39C4925E467B}").ToString();
            }
            catch (Exception e)
            {
                Console.WriteLine("Unable to get Downloads folder from registry");
                Console.WriteLine(e.Message);
            }
            // Fallback is the profile folder plus Downloads.
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Downloads");
        }

        public static string GetOsName()
        {
            var osName = "Windows";

            try
            {
                osName = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion").GetValue("ProductName").ToString();
            }
            catch (Exception)
            {
                /* ignored */
            }

            return osName;
        }
    }
}
