/*
 * Drives the add-in through a Host that registers the add-in for the current user and builds a
 * Word or Excel application object. The host passes that object through Interop.Implement under
 * the matching interface name and connects the add-in to it. The tests then check the ribbon's
 * state and what its buttons and check boxes send on to renteBex. Host collects the texts of
 * dialogs closed while connecting or while a control is used, and Dispose disconnects what was
 * connected. PluginSettings writes the add-in's own settings and creates input files in fresh
 * folders. OfficeRibbonTests share one running program through the RunningServer fixture.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AddinExpress.MSO;
using ixdeTor;
using Microsoft.Win32;
using Office;
using Xunit;

namespace renteBex.Tests
{
    /// <summary>
    /// Registers the add-in and loads it into the Office stand-in, as Word or Excel would.
    /// </summary>
    internal class Host : IDisposable
    {
        /// <summary>
        /// Texts of the dialogs closed while the add-in connected, in the order they were closed;
        /// tests compare it with the expected startup warnings.
        /// </summary>
        public readonly List<string> Messages;
        public readonly AddinModule Module;
        public readonly OfficeDocument Document;
        /// <summary>
        /// Filled by Program.Connect in the constructor and handed back to Program.Disconnect in
        /// Dispose.
        /// </summary>
        private readonly List<Extensibility.IDTExtensibility2> addins = new List<Extensibility.IDTExtensibility2>();

        /// <summary>
        /// Any application name other than "Word" takes the Excel branch; the tests pass a null
        /// file for a new, unsaved document.
        /// </summary>
        public Host(string application, string file)
        {
            // Each Host registers the add-in's own assembly before connecting (true registers and
            // false unregisters, as the registration test shows).
            Program.Register(typeof(AddinModule).Assembly.Location, true);
            object host;
            if (application == "Word")
            {
                var word = new WordApplication(file);
                Document = word.Document;
                // Document keeps the application's document object, so tests can inspect it after
                // a click.
                host = Interop.Implement("Microsoft.Office.Interop.Word._Application", word);
            }
            else
            {
                var excel = new ExcelApplication(file);
                Document = excel.Document;
                host = Interop.Implement("Microsoft.Office.Interop.Excel._Application", excel);
            }
            // Connecting runs inside CloseDialogsDuring, so its timer closes startup message boxes
            // instead of letting them block the test, and their texts become Messages.
            Messages = TestEnvironment.CloseDialogsDuring(() => addins.AddRange(Program.Connect(application, host)));
            // Single throws if Connect returned no add-in or more than one.
            Module = (AddinModule)addins.Single();
        }

        public IEnumerable<T> All<T>() where T : ADXRibbonControl
        {
            // Controls come in the container's order; tests that pick First or Last among
            // same-captioned buttons depend on that order.
            return Module.GetContainer().Components.OfType<T>();
        }

        public T Get<T>(string caption) where T : ADXRibbonControl
        {
            // First throws when no control has this caption; with duplicate captions the earliest
            // in container order wins.
            return All<T>().First(c => c.Caption == caption);
        }

        /// <summary>
        /// Uses a ribbon control and returns the messages it showed.
        /// </summary>
        public List<string> Use(Action action)
        {
            return TestEnvironment.CloseDialogsDuring(action);
        }

        public void Dispose()
        {
            // Ends the add-in's connection, so every test's Host is released by its using block
            // even when an assertion fails.
            Program.Disconnect(addins);
        }
    }

    internal static class PluginSettings
    {
        /// <summary>
        /// Writes embedding, cleanup of temp files and a one-day age limit through WriteRegistry,
        /// and returns the embed folder so a test can look for embedded copies. Only null makes a
        /// new folder: passing "" keeps the setting empty, which the PDF test uses to trigger the
        /// prompt for a folder.
        /// </summary>
        public static string Write(bool embed, string embedFolder = null)
        {
            string folder = embedFolder ?? TestEnvironment.NewFolder();
            new renteBexMethods { EmbedSourceDoc = embed, EmbedFolder = folder, DeleteTempFiles = true, OlderThenDays = 1 }.WriteRegistry();
            return folder;
        }

        public static string NewFile(string name, string content)
        {
            // A fresh folder per file keeps tests that reuse a file name apart.
            string file = Path.Combine(TestEnvironment.NewFolder(), name);
            File.WriteAllText(file, content);
            return file;
        }
    }

    public class OfficeRegistrationTests
    {
        [Fact]
        public void RegisterAndUnregisterTheAddin()
        {
            string path = typeof(AddinModule).Assembly.Location;
            Program.Register(path, true);
            // Register(path, true) must write a key under both applications, holding LoadBehavior
            // 3, this assembly path and the module's type name.
            foreach (string application in new[] { "Word", "Excel" })
            {
                using (var key = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Office\" + application + @"\Addins\RenteBexMS_WordPlugin.AddinModule"))
                {
                    Assert.Equal(3, key.GetValue("LoadBehavior"));
                    Assert.Equal(path, key.GetValue("Assembly"));
                    Assert.Equal("ixdeTor.AddinModule", key.GetValue("Type"));
                }
            }
            // Unregistering must remove the key; only the Word key is checked afterwards.
            Program.Register(path, false);
            Assert.Null(Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Office\Word\Addins\RenteBexMS_WordPlugin.AddinModule"));
        }

        [Fact]
        public void StartupWithoutRenteBexDisablesTheRibbon()
        {
            // The current directory is the tests' config folder, where the program does not live.
            // The add-in is expected to report renteBex as not installed, disable every button and
            // leave the stationery list empty.
            PluginSettings.Write(false);
            Environment.CurrentDirectory = TestEnvironment.ConfigHome;
            using (var host = new Host("Word", null))
            {
                Assert.Equal(new[] { "renteBex is not installed. Please install it first." }, host.Messages);
                Assert.All(host.All<ADXRibbonButton>(), b => Assert.False(b.Enabled));
                Assert.Empty(host.Get<ADXRibbonComboBox>("Stationery").Items);
            }
            // Back in the run folder the program is found, but these settings turn the client API
            // off, so one different warning is expected and the stationery box is disabled.
            Environment.CurrentDirectory = TestEnvironment.RunDir;
            Settings.Write(Settings.Sample.Replace("<client-api Value=\"True\" />", "<client-api Value=\"False\" />"));
            using (var host = new Host("Word", null))
            {
                Assert.Equal(new[] { "The API in renteBex is disabled. Please enable it in Misc settings first!" }, host.Messages);
                Assert.False(host.Get<ADXRibbonComboBox>("Stationery").Enabled);
            }
        }
    }

    public class OfficeRibbonTests : IClassFixture<RunningServer>
    {
        /// <summary>
        /// Comes from the class fixture, so the program's state carries across tests in this class;
        /// each test sets the state it asserts.
        /// </summary>
        private readonly renteBex.Interface.renteBexRemoteServer server;

        public OfficeRibbonTests(RunningServer running)
        {
            server = running.Server;
            // xUnit builds a new instance per test, so each test starts from the sample settings
            // file.
            Settings.Write();
        }

        [Fact]
        public void StartupFillsTheRibbonAndCleansTheEmbedFolder()
        {
            string embed = PluginSettings.Write(true);
            // The file's last access is three days back, past the one-day limit PluginSettings
            // writes. Starting the add-in is expected to remove its whole subfolder.
            string old = Path.Combine(embed, "old", "old.docx");
            Directory.CreateDirectory(Path.GetDirectoryName(old));
            File.WriteAllText(old, "");
            File.SetLastAccessTime(old, DateTime.Now.AddDays(-3));
            // State set in the program before connecting, which the ribbon must pick up at
            // startup.
            server.SelectStationery("Letter");
            server.EnableQueue(true);

            using (var host = new Host("Word", null))
            {
                Assert.Empty(host.Messages);
                var stationery = host.Get<ADXRibbonComboBox>("Stationery");
                var profile = host.Get<ADXRibbonComboBox>("Action profile");
                // The list starts with a None entry ahead of the program's stationeries. Letter
                // has its own action profile, Mail, which is shown in a disabled profile box.
                Assert.Equal(new[] { "None", "Letter", "Plain" }, stationery.Items.Select(i => i.Caption));
                Assert.Equal("Letter", stationery.Text);
                Assert.Equal(new[] { "Default", "Mail" }, profile.Items.Select(i => i.Caption));
                Assert.Equal("Mail", profile.Text);
                Assert.False(profile.Enabled);
                Assert.True(host.Get<ADXRibbonCheckBox>("Enable file queue").Pressed);
                Assert.False(host.Get<ADXRibbonCheckBox>("Ask for options").Pressed);
                Assert.True(host.Get<ADXRibbonCheckBox>("Embed document").Pressed);
                // The tip lists actions by display name, one per line, each marked as enabled or
                // not.
                Assert.Equal("✓ Print it\r\nx Archive", profile.SuperTip);
            }
            // The aged subfolder must be gone once the add-in has started and been disconnected.
            Assert.False(Directory.Exists(Path.GetDirectoryName(old)));
        }

        [Fact]
        public void PdfButtonsHandWordDocumentsOn()
        {
            // With embedding on, a click must produce report.PDF naming the source document and
            // pass the document on as report.DOCX. It must also leave a copy somewhere below the
            // embed folder.
            string embed = PluginSettings.Write(true);
            string file = PluginSettings.NewFile("report.docx", "Hello");
            using (var host = new Host("Word", file))
            {
                // First and Last pick the earliest and latest button with this caption, so both
                // ends of that list are exercised.
                Assert.Empty(host.Use(host.All<ADXRibbonButton>().First(b => b.Caption == "renteBex PDF").Click));
                Assert.Contains("report.docx", File.ReadAllText(Settings.Output("report.PDF")));
                Assert.Equal("Hello", File.ReadAllText(Settings.Output("report.DOCX")));
                Assert.Equal("Hello", File.ReadAllText(Directory.GetFiles(embed, "report.DOCX", SearchOption.AllDirectories).Single()));

                // Deleting the output first shows that the second click wrote it again.
                File.Delete(Settings.Output("report.PDF"));
                host.Use(host.All<ADXRibbonButton>().Last(b => b.Caption == "renteBex PDF").Click);
                Assert.True(File.Exists(Settings.Output("report.PDF")));
            }
            // Embedding stays on but the folder is "", so the click must show only the prompt for
            // a folder.
            PluginSettings.Write(true, "");
            using (var host = new Host("Word", null))
            {
                Assert.Equal(new[] { "Please enter the embeding folder." }, host.Use(host.Get<ADXRibbonButton>("renteBex PDF").Click));
            }
        }

        [Fact]
        public void NewDocumentAsksWhereToSaveAndACancelSendsNothing()
        {
            PluginSettings.Write(false);
            // Each pair is an application and the default name of its new, unsaved document. The
            // click shows one dialog, which the timer closes like a cancel. The document must keep
            // its default name and no PDF may appear.
            foreach (var document in new[] { new[] { "Word", "Document1" }, new[] { "Excel", "Book1" } })
            {
                using (var host = new Host(document[0], null))
                {
                    Assert.Single(host.Use(host.Get<ADXRibbonButton>("renteBex PDF").Click));
                    Assert.Equal(document[1], host.Document.FullName);
                    Assert.False(File.Exists(Settings.Output(document[1] + ".PDF")));
                }
            }
        }

        [Fact]
        public void PdfButtonHandsExcelWorkbooksOn()
        {
            // The workbook follows the same route as a Word document: its name reaches the PDF,
            // and its content is passed on as book.XLSX.
            PluginSettings.Write(true);
            string file = PluginSettings.NewFile("book.xlsx", "1;2");
            using (var host = new Host("Excel", file))
            {
                Assert.Empty(host.Use(host.Get<ADXRibbonButton>("renteBex PDF").Click));
                Assert.Contains("book.xlsx", File.ReadAllText(Settings.Output("book.PDF")));
                Assert.Equal("1;2", File.ReadAllText(Settings.Output("book.XLSX")));
            }
        }

        [Fact]
        public void QueueOptionsAndShowQueue()
        {
            PluginSettings.Write(false);
            string file = PluginSettings.NewFile("queued.docx", "Q");
            using (var host = new Host("Word", file))
            {
                // Each check box starts off here from the sample settings and Write(false); one
                // click must turn on the program's queue, its ask-options flag and the add-in's
                // embed setting.
                host.Get<ADXRibbonCheckBox>("Enable file queue").Click();
                Assert.True(server.IsQueueEnabled());
                host.Get<ADXRibbonCheckBox>("Ask for options").Click();
                Assert.True(server.IsAskOptionsEnabled());
                host.Get<ADXRibbonCheckBox>("Embed document").Click();
                Assert.True(new renteBexMethods().EmbedSourceDoc);

                // With the queue on, the PDF waits instead of reaching the output folder; only
                // Show queue makes it appear.
                host.Use(host.Get<ADXRibbonButton>("renteBex PDF").Click);
                Assert.False(File.Exists(Settings.Output("queued.PDF")));
                host.Get<ADXRibbonButton>("Show queue").Click();
                Assert.True(File.Exists(Settings.Output("queued.PDF")));
            }
        }

        [Fact]
        public void ComboBoxesRefreshAndSettingsChangeRenteBex()
        {
            PluginSettings.Write(false);
            using (var host = new Host("Word", null))
            {
                var stationery = host.Get<ADXRibbonComboBox>("Stationery");
                var profile = host.Get<ADXRibbonComboBox>("Action profile");
                // Change acts as a user's selection. Picking Letter must make its profile Mail
                // current and disable the profile box.
                stationery.Change("Letter");
                Assert.Equal("Letter", server.GetSelectedStationery());
                Assert.Equal("Mail", server.GetCurrentActionProfile());
                Assert.False(profile.Enabled);

                // None selects an empty stationery name in the program and enables the profile box
                // again, so a profile can be picked by hand.
                stationery.Change("None");
                Assert.Equal("", server.GetSelectedStationery());
                Assert.True(profile.Enabled);
                profile.Change("Default");
                Assert.Equal("Default", server.GetCurrentActionProfile());
                Assert.Equal("✓ Print it\r\nx Archive", profile.SuperTip);

                // A selection made directly in the program shows in the ribbon only after Refresh.
                server.SelectStationery("Plain");
                host.Get<ADXRibbonButton>("Refresh").Click();
                Assert.Equal("Plain", stationery.Text);

                // Settings opens a dialog titled renteBex Settings, which the timer closes; the
                // stationery shown must stay as it was.
                Assert.Equal(new[] { "renteBex Settings" }, host.Use(host.Get<ADXRibbonButton>("Settings").Click));
                Assert.Equal("Plain", stationery.Text);
            }
        }
    }
}
