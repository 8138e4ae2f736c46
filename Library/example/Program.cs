/*
 * Example caller of the library. Usage:
 * Example.exe UPDATER_PATH URL ICON|- DEVICE COMMAND [DEVICE COMMAND ...]
 */
using System;
using Library;

namespace Example
{
    public static class Program
    {
        /// <summary>
        /// Reads args as the usage line gives them: args[0] updater path, args[1] URL, args[2] icon
        /// or "-", then device/command pairs. Each registry step is followed by a read back, and is
        /// undone where the code has an undo.
        /// </summary>
        public static void Main(string[] args)
        {
            // The tests show AutostartOn builds the Run value from this stored path, e.g.
            // "/opt/x.exe" becomes "\"/opt/x.exe\" -show false", so the path must be stored first.
            RegistryDir.Set("UpdaterPath", args[0]);
            RegistryDir.AutostartOn();
            Console.WriteLine("Run value: " + RegistryDir.getAutostartKey().GetValue("Mitanix"));
            RegistryDir.AutostartOff();
            Console.WriteLine("Run value after off: " + RegistryDir.getAutostartKey().GetValue("Mitanix"));

            // "-" selects the overload without an icon, so those items get no icon value at all.
            var icon = args[2] == "-" ? null : args[2];
            // The i + 1 < args.Length check skips a trailing device that has no command. For
            // example, with 6 args only the pair at 3 and 4 is used, and index 5 is ignored.
            for (var i = 3; i + 1 < args.Length; i += 2)
            {
                if (icon == null) RegistryDir.CreateCtxSubKey(args[i], args[i + 1]);
                else RegistryDir.CreateCtxSubKey(args[i], args[i + 1], icon);
            }
            var shell = RegistryDir.GetCtxShell();
            foreach (var name in shell.GetSubKeyNames())
            {
                var device = shell.OpenSubKey(name);
                // GetValue(null) reads a key's default value. This holds the item's text on the
                // item key and its command on the command subkey.
                Console.WriteLine("Menu item " + name + ": text=" + device.GetValue(null) + " icon="
                    + device.GetValue("icon") + " command=" + device.OpenSubKey("command").GetValue(null));
            }
            // Whether the value is present is shown by comparing GetValue to null. That is why an
            // empty string is enough to set it.
            RegistryDir.SetCtxMenu("LegacyDisable", "");
            Console.WriteLine("LegacyDisable set: " + (RegistryDir.GetCtxMenu().GetValue("LegacyDisable") != null));
            RegistryDir.DeleteCtxMenu("LegacyDisable");
            Console.WriteLine("LegacyDisable after delete: " + (RegistryDir.GetCtxMenu().GetValue("LegacyDisable") != null));
            RegistryDir.DeleteCtxShell();
            Console.WriteLine("Menu items after delete: " + RegistryDir.GetCtxShell().SubKeyCount);

            Console.WriteLine("Windows version: " + RegistryDir.GetWindowsVersion());
            Console.WriteLine("Windows platform: " + RegistryDir.GetWindowsPlatform());
            Console.WriteLine("OS name: " + SystemUtils.GetOsName());
            Console.WriteLine("Downloads folder: " + SystemUtils.GetDownloadsFolder());
            Console.WriteLine("User agent: " + Constants.UserAgent);
            Console.WriteLine("Lock file: " + Constants.LockFileName);
            // A failure to open the URL is only printed, so Main still ends normally.
            try
            {
                SystemUtils.OpenBrowser(args[1]);
                Console.WriteLine("Opened " + args[1]);
            }
            catch (Exception e)
            {
                Console.WriteLine("OpenBrowser failed: " + e.Message);
            }
        }
    }
}
