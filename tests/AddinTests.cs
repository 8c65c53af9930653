/*
 * Checks that AddinModule builds its ribbon tabs, captioned buttons, image list and string
 * resources, and that the renteBexConfig dialog shows the renteBex state from a running server and
 * writes changes back. SettingsDialogTests gets one server from the RunningServer fixture for all
 * its tests, while Settings.Write restores the settings before each test. The first dialog test
 * checks each change through the server while the dialog is still open. The second checks through
 * a fresh renteBexMethods that values reach storage only once the dialog closes.
 */
using System.IO;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using AddinExpress.MSO;
using ixdeTor;
using Xunit;

namespace renteBex.Tests
{
    public class AddinResourceTests
    {
        [Fact]
        public void AddinModuleIsCreatedWithItsResources()
        {
            using (var module = new AddinModule())
            {
                var components = module.GetContainer().Components.Cast<object>().ToArray();
                // Assert.Equal compares sequences in order, so the renteBex tab must come before
                // Home.
                Assert.Equal(new[] { "renteBex", "Home" }, components.OfType<ADXRibbonTab>().Select(t => t.Caption));
                Assert.All(components.OfType<ADXRibbonButton>(), b => Assert.False(string.IsNullOrEmpty(b.Caption)));
                // Single throws unless the container holds exactly one ImageList.
                Assert.Equal(4, components.OfType<ImageList>().Single().Images.Count);
            }
            var strings = new ResourceManager("ixdeTor.Properties.Resources", typeof(AddinModule).Assembly);
            foreach (string name in new[] { "apiNotEnabled", "embedFolderEmpty", "failedConnectiPaper", "failedProcessFile", "failedStartiPaper", "renteBexNotInstalled" })
                Assert.False(string.IsNullOrEmpty(strings.GetString(name)));
            // The dialog's stationery list starts with this same "None" text.
            Assert.Equal("None", strings.GetString("noneValue"));
        }
    }

    public class SettingsDialogTests : IClassFixture<RunningServer>
    {
        private readonly renteBex.Interface.renteBexRemoteServer server;

        public SettingsDialogTests(RunningServer running)
        {
            server = running.Server;
            // xUnit builds a new instance for each test, so every test starts from the freshly
            // written settings.
            Settings.Write();
        }

        private static T Find<T>(Form form, string name) where T : Control
        {
            // With searchAllChildren set, nested controls are found too, and Single fails the test
            // unless the name is unique across the form's control tree.
            return (T)form.Controls.Find(name, true).Single();
        }

        [Fact]
        public void DialogShowsRenteBexStateAndSendsChangesAtOnce()
        {
            using (var dialog = new renteBexConfig())
            {
                dialog.Show();
                var stationeries = Find<ComboBox>(dialog, "cmbStationery");
                var profiles = Find<ComboBox>(dialog, "cmbActionProfile");
                var actions = Find<CheckedListBox>(dialog, "listActions");
                Assert.Equal(new object[] { "None", "Letter", "Plain" }, stationeries.Items.Cast<object>());
                Assert.Equal("None", stationeries.SelectedItem);
                Assert.Equal("Default", profiles.SelectedItem);
                Assert.Equal(new[] { "Print it", "Archive" }, actions.Items.Cast<object>().Select(a => a.ToString()));
                // Only the first action, "Print it", starts enabled.
                Assert.Equal(new[] { 0 }, actions.CheckedIndices.Cast<int>());

                // The server is queried with the dialog still open, so each change must reach
                // renteBex as soon as the control changes.
                Find<CheckBox>(dialog, "chkEnableQueue").Checked = true;
                Assert.True(server.IsQueueEnabled());
                actions.SetItemChecked(1, true);
                Assert.True(server.IsActionEnabledByIndex(1));

                stationeries.SelectedItem = "Letter";
                // Picking a stationery switches to the action profile linked to it, and the
                // profile and action lists lock while that link holds.
                Assert.Equal("Mail", profiles.SelectedItem);
                Assert.False(profiles.Enabled);
                Assert.False(actions.Enabled);
                Assert.Equal("Letter", server.GetSelectedStationery());
                Assert.Equal("Mail", server.GetCurrentActionProfile());
            }
        }

        [Fact]
        public void DialogStaysOpenWithoutAnEmbedFolderAndSavesOnClose()
        {
            string folder = TestEnvironment.NewFolder();
            using (var dialog = new renteBexConfig())
            {
                dialog.Show();
                dialog.EmbedSourceDoc = true;
                dialog.EmbedFolder = "";
                // Closing with embedding on and no folder must raise exactly one dialog and leave
                // the form open.
                Assert.Single(TestEnvironment.CloseDialogsDuring(dialog.Close, dialog));
                Assert.True(dialog.Visible);

                dialog.EmbedFolder = folder;
                dialog.OlderThenDays = 3;
                dialog.Close();
                Assert.False(dialog.Visible);
            }
            // A new instance reads the stored values, so this proves Close saved them.
            var saved = new renteBexMethods();
            Assert.True(saved.EmbedSourceDoc);
            Assert.Equal(folder, saved.EmbedFolder);
            Assert.Equal(3, saved.OlderThenDays);
        }
    }
}
