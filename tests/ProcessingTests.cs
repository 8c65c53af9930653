/*
 * Exercises renteBexRemoteServer calls that wait for or report the end of processing. These run
 * against a service opened inside the test process by HostedService, which writes the sample
 * settings first and closes the service when the class is done. WaitingTests cover the blocking
 * ProcessFile overload and StartProcessFile with its ProcessingFinished event.
 * ProgramLifetimeTests start and exit their own program and drive App from the command-line
 * assembly.
 */
using System;
using System.IO;
using System.ServiceModel;
using System.Threading;
using renteBex.Cmd;
using renteBex.Interface;
using Xunit;

namespace renteBex.Tests
{
    /// <summary>
    /// Mono shares no named wait handle between processes, so the waiting jobs host the
    /// renteBex.UI stand-in's service in this test process.
    /// </summary>
    public class HostedService : IDisposable
    {
        /// <summary>
        /// Kept so Dispose closes the same host that Open returned.
        /// </summary>
        public readonly ServiceHost Host;

        public HostedService()
        {
            Settings.Write();
            Host = renteBex.UI.Program.Open(new renteBex.UI.Service());
        }

        public void Dispose()
        {
            Host.Close();
        }
    }

    public class WaitingTests : IClassFixture<HostedService>
    {
        /// <summary>
        /// A new client per test instance, so a ProcessingFinished handler added in one test is not
        /// attached to the next.
        /// </summary>
        private readonly renteBexRemoteServer server = new renteBexRemoteServer();

        public WaitingTests()
        {
            Settings.Write();
        }

        [Fact]
        public void ProcessFileWaitsForTheResult()
        {
            string pdf = Settings.NewPdf("waited.pdf");
            // The third argument is the wait limit and "" means no source file. Pairing the same
            // PDF with a source that does not exist must return false.
            Assert.True(server.ProcessFile(pdf, "", 10));
            Assert.True(File.Exists(Settings.Output("waited.pdf")));
            Assert.False(server.ProcessFile(pdf, Path.Combine(TestEnvironment.ConfigHome, "missing.docx"), 10));
        }

        [Fact]
        public void StartProcessFileRaisesProcessingFinished()
        {
            // BlockingCollection lets the test wait for events raised on another thread.
            var results = new System.Collections.Concurrent.BlockingCollection<renteBexRemoteServerEventArgs>();
            server.ProcessingFinished += (s, e) => results.Add(e);
            string pdf = Settings.NewPdf("started.pdf");
            // Each call returns a job id at once, without waiting. A PDF that does not exist
            // yields 0, as the last assertion checks, and two jobs get different ids.
            int ok = server.StartProcessFile(pdf, "");
            int failing = server.StartProcessFile(pdf, Path.Combine(TestEnvironment.ConfigHome, "missing.docx"));
            Assert.NotEqual(0, ok);
            Assert.NotEqual(ok, failing);

            renteBexRemoteServerEventArgs first, second;
            // Waits up to ten seconds per event; the jobs may finish in either order, so results
            // are matched by Id.
            Assert.True(results.TryTake(out first, 10000));
            Assert.True(results.TryTake(out second, 10000));
            var succeeded = first.Id == ok ? first : second;
            var failed = first.Id == ok ? second : first;
            Assert.True(succeeded.Successful);
            Assert.Equal(pdf, succeeded.FileName);
            Assert.Equal(failing, failed.Id);
            Assert.False(failed.Successful);
            Assert.NotEqual("", failed.ErrorMessage);
            Assert.Equal(0, server.StartProcessFile(Path.Combine(TestEnvironment.ConfigHome, "missing.pdf"), ""));
        }
    }

    public class ProgramLifetimeTests
    {
        [Fact]
        public void ExitEndsTheProgramAndCallsThenGiveNeutralResults()
        {
            using (var running = new RunningServer())
            {
                // Exit must succeed while the program runs; the fixture's Dispose then polls until
                // it has ended.
                Assert.True(running.Server.Exit());
            }
            // A client made after the exit must get neutral results (false, empty, "" or -1) from
            // every call rather than exceptions.
            var server = new renteBexRemoteServer();
            Assert.False(server.IsStarted());
            Assert.False(server.Exit());
            Assert.False(server.WaitWhileReady(1));
            Assert.Empty(server.EnumStationeries());
            Assert.Equal("", server.GetSelectedStationery());
            Assert.Equal(-1, server.GetActionsCount());
            Assert.False(server.SelectStationery("Letter"));
            Assert.False(server.ProcessFile(Settings.NewPdf(), "", 1));

            // Not running and not installed: the preview stays empty instead of failing its form.
            Exception failed = null;
            // Errors in a form's message loop go to ThreadException, not to the test, so they are
            // caught here and checked.
            ThreadExceptionEventHandler handler = (s, e) => failed = e.Exception;
            System.Windows.Forms.Application.ThreadException += handler;
            // A fresh folder holds no program, so the preview cannot find renteBex.
            Environment.CurrentDirectory = TestEnvironment.NewFolder();
            try
            {
                using (var form = new System.Windows.Forms.Form())
                {
                    var preview = new PreviewControl();
                    form.Controls.Add(preview);
                    form.Show();
                    Assert.Null(failed);
                    // With no program, OpenDocument must report false instead of failing.
                    Assert.False(preview.OpenDocument(Settings.NewPdf()));
                }
            }
            finally
            {
                System.Windows.Forms.Application.ThreadException -= handler;
                // Later tests rely on the run folder being the current directory.
                Environment.CurrentDirectory = TestEnvironment.RunDir;
            }
        }

        [Fact]
        public void AppStartProcessesThePdfWithTheConfigFile()
        {
            // App is expected to find the program through this variable, pointed at the run
            // folder.
            Environment.SetEnvironmentVariable("programfiles(x86)", TestEnvironment.RunDir);
            // The settings select Plain and the config file selects Letter, so the settings file
            // shows afterwards whether the config was written back.
            Settings.Write(Settings.Sample.Replace("selected=\"\"", "selected=\"Plain\""));
            string config = Path.Combine(TestEnvironment.NewFolder(), "config.xml");
            File.WriteAllText(config, Settings.Sample.Replace("selected=\"\"", "selected=\"Letter\""));
            string before = File.ReadAllText(TestEnvironment.SettingsFile);

            var app = new App { PDFFilePath = Settings.NewPdf("fromcmd.pdf"), ConfigFilePath = config };
            Assert.True(app.IsInstalled);
            // By default the config is used read-only: the PDF is processed and the settings file
            // must stay exactly as before.
            app.Start();
            Assert.True(File.Exists(Settings.Output("fromcmd.pdf")));
            Assert.Equal(before, File.ReadAllText(TestEnvironment.SettingsFile));

            // With ConfigFileReadOnly false, the config's selection must end up in the settings
            // file.
            app.ConfigFileReadOnly = false;
            app.Start();
            Assert.Contains("selected=\"Letter\"", File.ReadAllText(TestEnvironment.SettingsFile));
        }
    }
}
