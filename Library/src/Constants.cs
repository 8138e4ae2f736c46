/*
 * Fixed values shared across the client: a version and user-agent string, service base addresses,
 * a release channel, a default backoff, per-user and program folder paths, machine identifiers and
 * an en-US culture. The readonly fields are computed once per process.
 */
using System;
using System.Globalization;
using System.IO;

namespace Library
{
    public static class Constants
    {
        public const string Version = "502";
        /// <summary>
        /// Joined at compile time from Version, so changing Version changes this text too; it
        /// currently ends in "502 (gzip)".
        /// </summary>
        public const string UserAgent = "Mitanix Desktop " + Version + " (gzip)";
        public const string Api = "https://api2.mitanix.com";
        public const string Www = "https://www.mitanix.com";
        public const string Track = "https://zebra.mitanix.com";

        public const string ReleaseChannel = "prod";

        public const int DefaultBackoff = 1000;

        public static readonly string LocalDir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        public static readonly string MitanixDir = Path.Combine(LocalDir, "Mitanix");
        /// <summary>
        /// Sits directly under the local application data folder, beside the app folder rather than
        /// inside it.
        /// </summary>
        public static readonly string TempDir = Path.Combine(LocalDir, "Temp");
        public static readonly string LockFileName = Path.Combine(MitanixDir, ".lock");
        public static readonly string ProgramFilesPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86);
        public static readonly string MitanixProgramFiles = Path.Combine(ProgramFilesPath, "Mitanix");
        public static readonly string ComputerName = Environment.GetEnvironmentVariable("COMPUTERNAME");
        public static readonly string Cpu = Environment.GetEnvironmentVariable("PROCESSOR_IDENTIFIER");

        public static readonly CultureInfo EnUS = CultureInfo.CreateSpecificCulture("en-US");
    }
}
