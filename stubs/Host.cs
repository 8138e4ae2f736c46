/*
 * Stand-in for Windows and the app's installer, not part of the product: under Mono's registry it
 * creates the keys that they would, HKCR *\shell\Mitanix, HKCU ...\CurrentVersion\Run and HKLM
 * ...\Windows NT\CurrentVersion, the last with the CurrentVersion and ProductName given as
 * arguments. Usage: Host.exe <CurrentVersion> <ProductName>
 */
using Microsoft.Win32;

namespace Stubs
{
    public static class Host
    {
        public static void Main(string[] args)
        {
            Registry.ClassesRoot.CreateSubKey("*\\shell\\Mitanix").Close();
            Registry.CurrentUser.CreateSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run").Close();
            var windows = Registry.LocalMachine.CreateSubKey("SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion");
            windows.SetValue("CurrentVersion", args[0]);
            windows.SetValue("ProductName", args[1]);
            windows.Close();
        }
    }
}
