/*
 * Parallel runs are turned off because every test shares the registry keys and the lock file. Each
 * test starts from no LegacyDisable value and no lock file, and Dispose kills any started process.
 * The watchdog runs in this process on a separate thread. A Join with a timeout tells whether it
 * is still waiting for the process whose id is in the lock file, and Disabled tells whether it has
 * since set LegacyDisable.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Library;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class WatchdogTests : IDisposable
    {
        /// <summary>
        /// Kept so Dispose can kill the process if a test fails before doing so itself.
        /// </summary>
        private Process app;

        public WatchdogTests()
        {
            Stubs.Host.Main(new[] { "6.3", "Windows 10 Pro" });
            RegistryDir.DeleteCtxMenu("LegacyDisable");
            File.Delete(Constants.LockFileName);
        }

        public void Dispose()
        {
            if (app != null && !app.HasExited) app.Kill();
            File.Delete(Constants.LockFileName);
        }

        private static bool Disabled()
        {
            return Registry.ClassesRoot.OpenSubKey("*\\shell\\Mitanix").GetValue("LegacyDisable") != null;
        }

        // Runs the Watchdog's entry point as the program is run, on a thread of its own.
        private static Thread StartWatchdog()
        {
            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "dorderix.exe");
            // ExecuteAssembly runs the exe's entry point and blocks. The separate thread lets the
            // test time out instead of hanging.
            var thread = new Thread(() => AppDomain.CurrentDomain.ExecuteAssembly(exe));
            thread.Start();
            return thread;
        }

        private void StartApp(string program)
        {
            // "60" keeps the sleep process alive well beyond the longest Join in these tests.
            app = Process.Start(program, "60");
            Directory.CreateDirectory(Constants.MitanixDir);
            // The lock file holds the process id followed by a newline.
            File.WriteAllText(Constants.LockFileName, app.Id + "\n");
        }

        [Fact]
        public void NoLockFileDisablesMenuAtOnce()
        {
            Assert.True(StartWatchdog().Join(5000));
            Assert.True(Disabled());
        }

        [Fact]
        public void WaitsForMitanixProcessInLockFileToEnd()
        {
            var copy = Path.Combine(Path.GetTempPath(), "mitanix");
            // Copying sleep under this name makes the process name match, so the watchdog waits
            // for it.
            File.Copy("/bin/sleep", copy, true);
            StartApp(copy);
            var watchdog = StartWatchdog();
            // False here means the watchdog is still waiting after 4 s, so the menu must still be
            // enabled.
            Assert.False(watchdog.Join(4000));
            Assert.False(Disabled());
            app.Kill();
            Assert.True(watchdog.Join(10000));
            Assert.True(Disabled());
        }

        [Fact]
        public void ProcessWithOtherNameDisablesMenuAtOnce()
        {
            // sleep keeps its own name, so the watchdog does not wait for it.
            StartApp("sleep");
            Assert.True(StartWatchdog().Join(5000));
            Assert.True(Disabled());
        }
    }
}
