/*
 * Runs groups of renteBexRemoteServer calls against the program started once by the RunningServer
 * fixture, rewriting the sample settings before each test. The groups cover locating the program,
 * stationeries, actions by name and by index, action profiles, options and the queue, and
 * configuration import and export. They also cover file processing, the stationery plug-in and the
 * preview control. The program instance is shared, so each test sets the state it asserts.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using renteBex.Interface;
using Xunit;

namespace renteBex.Tests
{
    /// <summary>
    /// The renteBexRemoteServer jobs against the renteBex.UI stand-in running as its own process.
    /// </summary>
    public class RemoteServerTests : IClassFixture<RunningServer>
    {
        /// <summary>
        /// The fixture's client, shared by every test in the class.
        /// </summary>
        private readonly renteBexRemoteServer server;

        public RemoteServerTests(RunningServer running)
        {
            server = running.Server;
            Settings.Write();
        }

        [Fact]
        public void LocatesTheRunningProgramAndResolvesItsAssemblies()
        {
            // A second client must find the program that is already running and act as its client.
            var found = new renteBexRemoteServer();
            Assert.True(found.IsInstalled);
            Assert.True(found.IsStarted());
            Assert.True(found.IsClient());
            // The handler that AssemblyResolve calls loads the program's own renteBex.dll.
            var resolve = typeof(renteBexRemoteServer).GetMethod("CurrentDomain_AssemblyResolve", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            // The handler is called with a null sender and a versioned name, and must return an
            // assembly named renteBex.
            var assembly = (System.Reflection.Assembly)resolve.Invoke(found, new object[] { null, new ResolveEventArgs("renteBex, Version=1.0.0.0") });
            Assert.Equal("renteBex", assembly.GetName().Name);
        }

        [Fact]
        public void Stationeries()
        {
            // Names come in settings-file order; an unknown name cannot be selected, so Letter
            // stays selected.
            Assert.Equal(new[] { "Letter", "Plain" }, server.EnumStationeries());
            Assert.True(server.SelectStationery("Letter"));
            Assert.False(server.SelectStationery("Unknown"));
            Assert.Equal("Letter", server.GetSelectedStationery());
            Assert.Equal("/docs/letter.pdf", server.GetStationeryPath("Letter"));
            server.SetStationeryRepeatLastPages("Letter", 3);
            Assert.Equal(3, server.GetStationeryRepeatLastPages("Letter"));
            // -1 marks a stationery name that does not exist.
            Assert.Equal(-1, server.GetStationeryRepeatLastPages("Unknown"));
            server.SetStationeryIsOverlay("Plain", true);
            Assert.True(server.GetStationeryIsOverlay("Plain"));
            server.SetStationeryDoNotApplyDiffOrientation("Plain", true);
            Assert.True(server.GetStationeryDoNotApplyDiffOrientation("Plain"));
            server.SetStationerySkipPageRange("Plain", "2-4");
            Assert.Equal("2-4", server.GetStationerySkipPageRange("Plain"));
            // Letter's profile comes from its own attribute. Assigning a profile that does not
            // exist fails and leaves Plain on Default.
            Assert.Equal("Mail", server.GetStationeryActionProfile("Letter"));
            Assert.True(server.SetStationeryActionProfile("Plain", "Default"));
            Assert.False(server.SetStationeryActionProfile("Plain", "Unknown"));
            Assert.Equal("Default", server.GetStationeryActionProfile("Plain"));
            // An empty name clears the selection, which then reads back as "".
            Assert.True(server.SelectStationery(""));
            Assert.Equal("", server.GetSelectedStationery());
        }

        [Fact]
        public void Actions()
        {
            // The actions of the current profile, Default in the sample, in file order; Archive
            // starts disabled.
            Assert.Equal(new[] { "Print", "Archive" }, server.EnumActions());
            Assert.False(server.IsActionEnabled("Archive"));
            server.EnableAction("Archive", true);
            Assert.True(server.IsActionEnabled("Archive"));
            // Setting a property on an action that does not exist fails.
            Assert.True(server.SetActionPropertyString("Print", "Printer", "Office"));
            Assert.True(server.SetActionPropertyBool("Print", "Duplex", true));
            Assert.True(server.SetActionPropertyInt32("Print", "Copies", 5));
            Assert.False(server.SetActionPropertyInt32("Unknown", "Copies", 5));
            Assert.Equal("Office", server.GetActionPropertyString("Print", "Printer"));
            Assert.True(server.GetActionPropertyBool("Print", "Duplex"));
            Assert.Equal(5, server.GetActionPropertyInt32("Print", "Copies"));
            // The existing Copies comes first, then the new properties in the order they were set.
            Assert.Equal(new[] { "Copies", "Printer", "Duplex" }, server.GetActionPropertyNames("Print"));

            // Index calls use the same order. GetActionDisplayNameByIndex gives "Print it" where
            // the name is Print, and index 2 is past the end of the two actions.
            Assert.Equal(2, server.GetActionsCount());
            Assert.Equal("Print it", server.GetActionDisplayNameByIndex(0));
            Assert.Equal("Archive", server.GetActionNameByIndex(1));
            Assert.True(server.EnableActionByIndex(0, false));
            Assert.False(server.IsActionEnabledByIndex(0));
            Assert.False(server.EnableActionByIndex(2, true));
            Assert.True(server.SetActionPropertyValueByIndex(1, "Folder", "/archive"));
            Assert.Equal(new[] { "Folder" }, server.GetActionPropertyNamesByIndex(1));
            Assert.Equal("/archive", server.GetActionPropertyValueByIndex(1, "Folder"));

            // Loading replaces the current profile's actions, so only Fax remains; malformed XML
            // returns false.
            Assert.True(server.LoadActionsFromXML("<action-profile><action name=\"Fax\" display-name=\"Fax\" enabled=\"True\" /></action-profile>"));
            Assert.Equal(new[] { "Fax" }, server.EnumActions());
            Assert.False(server.LoadActionsFromXML("<action-profile>"));
        }

        [Fact]
        public void ActionProfiles()
        {
            Assert.Equal(new[] { "Default", "Mail" }, server.GetActionProfiles());
            server.SetCurrentActionProfile("Mail");
            Assert.Equal("Mail", server.GetCurrentActionProfile());
            // Switching to an unknown profile is ignored and Mail stays current.
            server.SetCurrentActionProfile("Unknown");
            Assert.Equal("Mail", server.GetCurrentActionProfile());

            // AddActionProfile takes XML text or a file path. A duplicate name, malformed XML or a
            // path that does not exist fails, and only successful adds are appended, in order.
            string xml = server.SaveActionProfileToXml("Default");
            Assert.True(server.AddActionProfile("Copy", xml));
            Assert.False(server.AddActionProfile("Copy", xml));
            string file = Path.Combine(TestEnvironment.NewFolder(), "profile.xml");
            File.WriteAllText(file, "<action-profile><action name=\"Fax\" display-name=\"Fax\" enabled=\"False\" /></action-profile>");
            Assert.True(server.AddActionProfile("FromFile", file));
            Assert.False(server.AddActionProfile("Broken", "<action-profile><action>"));
            Assert.False(server.AddActionProfile("Missing", Path.Combine(TestEnvironment.ConfigHome, "missing.xml")));
            Assert.Equal(new[] { "Default", "Mail", "Copy", "FromFile" }, server.GetActionProfiles());

            // Loading the file into Mail replaces its actions, which show once Mail is current.
            Assert.True(server.LoadActionProfileFromXml("Mail", file));
            server.SetCurrentActionProfile("Mail");
            Assert.Equal(new[] { "Fax" }, server.EnumActions());
            // A second removal of the same profile fails, and saving a removed profile yields "".
            Assert.True(server.RemoveActionProfile("Copy"));
            Assert.False(server.RemoveActionProfile("Copy"));
            Assert.Equal("", server.SaveActionProfileToXml("Copy"));
        }

        [Fact]
        public void OptionsAndTheFileQueue()
        {
            server.EnableAskOptions(true);
            Assert.True(server.IsAskOptionsEnabled());
            server.ShowDropZone(true);
            Assert.True(server.IsDropZoneDisplayed());
            server.EnableQueue(true);
            Assert.True(server.IsQueueEnabled());

            // With the queue on, ProcessFile accepts the PDF without writing output; ShowFileQueue
            // must then produce it.
            string pdf = Settings.NewPdf("queued.pdf");
            Assert.True(server.ProcessFile(pdf, ""));
            Assert.False(File.Exists(Settings.Output("queued.pdf")));
            Assert.True(server.ShowFileQueue());
            Assert.True(File.Exists(Settings.Output("queued.pdf")));
        }

        [Fact]
        public void ImportAndExportTheConfiguration()
        {
            // The export holds Plain; after switching to Letter, importing must bring Plain back,
            // and importing a file that does not exist fails.
            string file = Path.Combine(TestEnvironment.NewFolder(), "config.xml");
            server.SelectStationery("Plain");
            Assert.True(server.ExportConfiguration(file));
            server.SelectStationery("Letter");
            Assert.True(server.ImportConfiguration(file));
            Assert.Equal("Plain", server.GetSelectedStationery());
            Assert.False(server.ImportConfiguration(Path.Combine(TestEnvironment.ConfigHome, "missing.xml")));
        }

        [Fact]
        public void ProcessFileHandsTheFilesOn()
        {
            // The source file sits beside the PDF and must reach the output folder with its
            // content. A PDF that does not exist makes ProcessFile return false.
            string pdf = Settings.NewPdf("letter1.pdf");
            string attachment = Path.Combine(Path.GetDirectoryName(pdf), "letter1.docx");
            File.WriteAllText(attachment, "source");
            Assert.True(server.ProcessFile(pdf, attachment));
            Assert.True(File.Exists(Settings.Output("letter1.pdf")));
            Assert.Equal("source", File.ReadAllText(Settings.Output("letter1.docx")));
            Assert.False(server.ProcessFile(Path.Combine(TestEnvironment.ConfigHome, "missing.pdf"), ""));
        }

        [Fact]
        public void ConfigureStationeryPluginShowsTheSelectedStationery()
        {
            server.SelectStationery("Letter");
            // The plug-in shows a message box naming the selected stationery; the timer closes it
            // and returns its text.
            Assert.Equal(new[] { "Stationery: Letter" }, TestEnvironment.CloseDialogsDuring(server.ConfigureStationeryPlugin));
            // The plug-in comes from the program's folder, whatever the current directory is.
            Environment.CurrentDirectory = TestEnvironment.NewFolder();
            try
            {
                // A new client made after the directory change must still find the plug-in.
                Assert.Equal(new[] { "Stationery: Letter" }, TestEnvironment.CloseDialogsDuring(new renteBexRemoteServer().ConfigureStationeryPlugin));
            }
            finally
            {
                // Restores the run folder that the fixture and later tests expect.
                Environment.CurrentDirectory = TestEnvironment.RunDir;
            }
        }

        [Fact]
        public void PreviewControlOpensAndClosesAPdf()
        {
            string pdf = Settings.NewPdf("preview.pdf");
            using (var form = new Form())
            {
                var preview = new PreviewControl();
                // Opening fails while the control is not on a shown form. Once shown, its first
                // child displays the name and size: the test PDF's text is 15 characters, hence 15
                // bytes.
                Assert.False(preview.OpenDocument(pdf));
                form.Controls.Add(preview);
                form.Show();
                Assert.True(preview.OpenDocument(pdf));
                Assert.Equal("preview.pdf (15 bytes)", preview.Controls[0].Text);
                // Closing must succeed and clear that text.
                Assert.True(preview.CloseDocument());
                Assert.Equal("", preview.Controls[0].Text);
            }
        }
    }
}
