using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace renteBex.Tests
{
    /// <summary>
    /// Points the user's application-data folder (where renteBex.NET/renteBex.xml lives) at a
    /// folder of the tests' own, and finds the run folder that the build fills.
    /// </summary>
    internal static class TestEnvironment
    {
        public static readonly string ConfigHome = Path.Combine(Path.GetTempPath(), "renteBex.Tests." + Guid.NewGuid().ToString("N"));
        public static readonly string RunDir;

        static TestEnvironment()
        {
            Directory.CreateDirectory(Path.Combine(ConfigHome, "renteBex.NET"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", ConfigHome);
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null && !Directory.Exists(Path.Combine(dir.FullName, "run", "renteBex.NET")))
                dir = dir.Parent;
            RunDir = dir == null ? null : Path.Combine(dir.FullName, "run");
        }

        public static string SettingsFile
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "renteBex.NET", "renteBex.xml"); }
        }

        public static string NewFolder()
        {
            string dir = Path.Combine(ConfigHome, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }
    }
}
