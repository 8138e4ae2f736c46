/*
 * These tests check the system queries. The version key is recreated before each test as "6.3" and
 * "Windows 10 Pro". The tests cover normal reads, behaviour when that key is gone, the Downloads
 * lookup with its fallback, and OpenBrowser's handling of unusual input.
 */
using System;
using System.IO;
using Library;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    public class SystemUtilsTests
    {
        public SystemUtilsTests()
        {
            Stubs.Host.Main(new[] { "6.3", "Windows 10 Pro" });
        }

        [Fact]
        public void WindowsValuesAreReadFromCurrentVersionKey()
        {
            Assert.Equal("6.3", RegistryDir.GetWindowsVersion());
            Assert.Equal("Windows 10 Pro", RegistryDir.GetWindowsPlatform());
            Assert.Equal("Windows 10 Pro", SystemUtils.GetOsName());
        }

        [Fact]
        public void MissingCurrentVersionKeyThrowsOrFallsBack()
        {
            // With the key gone, the two RegistryDir getters throw NullReferenceException, while
            // GetOsName falls back to "Windows". The next test's constructor recreates the key.
            Registry.LocalMachine.DeleteSubKeyTree("SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion");
            Assert.Throws<NullReferenceException>(() => RegistryDir.GetWindowsVersion());
            Assert.Throws<NullReferenceException>(() => RegistryDir.GetWindowsPlatform());
            Assert.Equal("Windows", SystemUtils.GetOsName());
        }

        [Fact]
        public void DownloadsFolderComesFromShellFoldersElseProfile()
        {
            var folders = Registry.CurrentUser.CreateSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\User Shell Folders");
            // The folder is looked up under this value name. Removing it later forces the fallback
            // path.
            folders.SetValue("{374DE290-123F-4565-9164-39C4925E467B}", "/data/Downloads");
            Assert.Equal("/data/Downloads", SystemUtils.GetDownloadsFolder());
            folders.DeleteValue("{374DE290-123F-4565-9164-39C4925E467B}");
            // Fallback example: a profile of "/home/u" gives "/home/u/Downloads".
            var profile = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            Assert.Equal(Path.Combine(profile, "Downloads"), SystemUtils.GetDownloadsFolder());
        }

        [Fact]
        public void OpenBrowserIgnoresNonHttpAndThrowsOnNull()
        {
            // A non-http URL returns without error, while null throws.
            SystemUtils.OpenBrowser("ftp://www.mitanix.com");
            Assert.Throws<NullReferenceException>(() => SystemUtils.OpenBrowser(null));
        }
    }
}
