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

        /// <summary>
        /// Runs an action that opens modal dialogs (message boxes) and closes each of them, all but
        /// the given form, from a timer; returns the message of each closed message box (Mono keeps it
        /// in msgbox_text), or the title of another dialog.
        /// </summary>
        public static System.Collections.Generic.List<string> CloseDialogsDuring(Action action, System.Windows.Forms.Form keep = null)
        {
            var closed = new System.Collections.Generic.List<string>();
            var timer = new System.Windows.Forms.Timer { Interval = 300 };
            timer.Tick += (s, e) =>
            {
                foreach (System.Windows.Forms.Form form in new System.Collections.ArrayList(System.Windows.Forms.Application.OpenForms))
                {
                    if (form == keep || !form.Modal) continue;
                    var message = form.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    closed.Add(message != null ? (string)message.GetValue(form) : form.Text);
                    form.Close();
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Stop(); timer.Dispose(); }
            return closed;
        }

        public static string NewFolder()
        {
            string dir = Path.Combine(ConfigHome, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }
    }
}

namespace renteBex.Tests
{
    internal static class Settings
    {
        public const string Sample = @"<renteBex>
  <general><client-api Value=""True"" /><file-queue Value=""False"" /><ask-options Value=""False"" /><drop-zone Value=""False"" /></general>
  <stationeries selected="""">
    <stationery name=""Letter"" path=""/docs/letter.pdf"" repeat-last-pages=""1"" overlay=""False"" action-profile=""Mail"" />
    <stationery name=""Plain"" path=""/docs/plain.pdf"" />
  </stationeries>
  <action-profiles current=""Default"">
    <action-profile name=""Default"">
      <action name=""Print"" display-name=""Print it"" enabled=""True""><property name=""Copies"" value=""2"" /></action>
      <action name=""Archive"" display-name=""Archive"" enabled=""False"" />
    </action-profile>
    <action-profile name=""Mail"">
      <action name=""Mail"" display-name=""Send by mail"" enabled=""True""><property name=""To"" value=""a@example.org"" /></action>
    </action-profile>
  </action-profiles>
</renteBex>";

        /// <summary>
        /// Writes the sample settings (or the given text) as renteBex.UI's settings file.
        /// </summary>
        public static void Write(string text = Sample)
        {
            System.IO.File.WriteAllText(TestEnvironment.SettingsFile, text);
        }

        public static string NewPdf(string name = "invoice.pdf")
        {
            string file = System.IO.Path.Combine(TestEnvironment.NewFolder(), name);
            System.IO.File.WriteAllText(file, "%PDF-1.4\n%test\n");
            return file;
        }

        public static string Output(string fileName)
        {
            return System.IO.Path.Combine(System.IO.Path.GetDirectoryName(TestEnvironment.SettingsFile), "output", fileName);
        }
    }

    /// <summary>
    /// Starts the renteBex.UI stand-in from the run folder, as a caller of renteBexRemoteServer
    /// would, and exits it when the tests are done.
    /// </summary>
    public class RunningServer : System.IDisposable
    {
        public readonly renteBex.Interface.renteBexRemoteServer Server;

        public RunningServer()
        {
            System.Environment.CurrentDirectory = TestEnvironment.RunDir;
            Settings.Write();
            Server = new renteBex.Interface.renteBexRemoteServer();
            Assert.True(Server.Start());
            Assert.True(Server.WaitWhileReady(20));
        }

        public void Dispose()
        {
            Server.Exit();
            for (int i = 0; i < 100 && Server.IsStarted(); i++) System.Threading.Thread.Sleep(100);
        }
    }
}
