/*
 * Wraps Windows registry access for three jobs: a per-user Run entry that starts the updater at
 * login, a context menu entry for all files with one submenu item per device, and a per-user key
 * holding app values by name. AutostartOn reads the updater path from that value store, so the
 * path must be stored first. The delete helpers swallow every exception, while the setters and
 * getters let theirs surface.
 */
using System;
using Microsoft.Win32;

namespace Library
{
    public static class RegistryDir
    {
        // Windows AutoStart

        public static void AutostartOff()
        {
            try
            {
                getAutostartKey().DeleteValue("Mitanix");
            }
            catch (Exception)
            {
                /* ignored */
            }
        }

        public static void AutostartOn()
        {
            var updaterPath = Get("UpdaterPath");
            // The quotes keep spaces in the path intact; if UpdaterPath is unset, Get returns
            // null, which concatenates as empty and gives "\"\" -show false".
            getAutostartKey().SetValue("Mitanix", "\"" + updaterPath + "\" -show false");
        }

        public static RegistryKey getAutostartKey()
        {
            // Opened writable; OpenSubKey returns null when the key is absent, so callers would
            // then throw.
            return Registry.CurrentUser
                .OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run", true);
        }

        // Windows Explorer Context Menu

        public static void SetCtxMenu(string key, string value)
        {
            GetCtxMenu().SetValue(key, value);
        }

        public static RegistryKey GetCtxMenu()
        {
            // The asterisk class applies to every file type; this key is opened, not created, so
            // it must already exist.
            return Registry.ClassesRoot
                .OpenSubKey("*\\shell\\Mitanix", true);
        }

        public static void DeleteCtxMenu(string key)
        {
            try
            {
                GetCtxMenu().DeleteValue(key);
            }
            catch (Exception)
            {
                /* ignored */
            }
        }

        public static void CreateCtxSubKey(string device, string command, string iconLocation)
        {
            // Builds the entry first, then reopens the same device key to add the icon, since
            // CreateSubKey opens an existing key instead of failing.
            CreateCtxSubKey(device, command);
            using (var shell = GetCtxShell())
            using (var deviceKey = shell.CreateSubKey(device))
                deviceKey.SetValue("icon", iconLocation);
        }

        public static void CreateCtxSubKey(string device, string command)
        {
            using (var shell = GetCtxShell())
            using (var deviceKey = shell.CreateSubKey(device))
            {
                // A null name writes the key's default value, used here as the menu text.
                deviceKey.SetValue(null, device);
                // The command subkey's default value is the command line run when the item is chosen.
                using (var commandKey = deviceKey.CreateSubKey("command"))
                    commandKey.SetValue(null, command);
            }
        }

        public static RegistryKey GetCtxShell()
        {
            // Creates the shell subkey on first use, so device items need no prior setup.
            using (var menu = GetCtxMenu())
                return menu.CreateSubKey("shell");
        }

        public static void DeleteCtxShell()
        {
            try
            {
                // Removes all device items and their command subkeys at once; a missing shell key
                // throws and is ignored.
                GetCtxMenu().DeleteSubKeyTree("shell");
            }
            catch (Exception)
            {
                /* ignored */
            }
        }

        // Special Mitanix values

        public static void Set(string key, string value)
        {
            using (var appKey = Get())
                appKey.SetValue(key, value);
        }

        public static string Get(string key)
        {
            using (var appKey = Get())
            {
                var value = appKey.GetValue(key);
                // Non-string values are converted with ToString; a missing name yields null.
                return value?.ToString();
            }
        }

        public static RegistryKey Get()
        {
            // Creates the app key if missing, which needs write access to Software.
            using (var software = Registry.CurrentUser.OpenSubKey("Software", true))
                return software.CreateSubKey("Mitanix");
        }

        public static void Delete(string key)
        {
            try
            {
                using (var appKey = Get())
                    appKey.DeleteValue(key);
            }
            catch (Exception)
            {
                /* ignored */
            }
        }

        // System values

        public static string GetWindowsVersion()
        {
            // Neither the key nor the value is checked, so a missing one throws to the caller.
            return Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion")
                       .GetValue("CurrentVersion")
                       .ToString();
        }

        public static string GetWindowsPlatform()
        {
            return Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion")
                       .GetValue("ProductName")
                       .ToString();
        }
    }
}
