/*
 * Settings dialog that shows renteBex options and plugin settings and sends the renteBex ones back
 * while it is open. On load it fills the stationery and action-profile lists from renteBex, reads
 * the stored plugin settings, copies them into the controls, and only then sets loaded. Setting
 * the combo selections during load fires their SelectedIndexChanged handlers, which do not check
 * loaded; these send the stationery/profile pair to renteBex and fill the action list. Closing is
 * refused while embedding is on with an empty folder. Once the form has closed, every value is
 * copied back to renteBexMethods and the plugin settings are written to the registry.
 */
using Microsoft.Win32;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ixdeTor.Properties;

namespace ixdeTor
{
    public partial class renteBexConfig : Form
    {
        /// <summary>
        /// Guards the checkbox and list handlers so values assigned while the form loads are not
        /// pushed back to renteBex.
        /// </summary>
        private bool loaded = false;
        /// <summary>
        /// Each dialog has its own instance, whose constructor already reads renteBex's UI flags
        /// and the registry.
        /// </summary>
        private renteBexMethods renteBexMethods = new renteBexMethods();

        /// <summary>
        /// Reads empty when nothing is selected. Assigning selects the matching item, and a change
        /// of index fires cmbStationery_SelectedIndexChanged.
        /// </summary>
        public string Stationery
        {
            get
            {
                if (cmbStationery.SelectedItem == null)
                    return string.Empty;

                return cmbStationery.SelectedItem.ToString();
            }
            set
            {
                cmbStationery.SelectedItem = value;
            }
        }

        /// <summary>
        /// Assigning a profile that changes the selection fires cmbAction_SelectedIndexChanged,
        /// which reloads the action list.
        /// </summary>
        public string ActionProfile
        {
            get
            {
                if (cmbActionProfile.SelectedItem == null)
                    return string.Empty;

                return cmbActionProfile.SelectedItem.ToString();
            }
            set
            {
                cmbActionProfile.SelectedItem = value;
            }
        }

        bool EnableQueue
        {
            get
            {
                return chkEnableQueue.Checked;
            }
            set
            {
                chkEnableQueue.Checked = value;
            }
        }

        bool AskOptions
        {
            get
            {
                return chkAskOptions.Checked;
            }
            set
            {
                chkAskOptions.Checked = value;
            }
        }

        bool ShowDropZone
        {
            get
            {
                return chkShowDropZone.Checked;
            }
            set
            {
                chkShowDropZone.Checked = value;
            }
        }

        public bool EmbedSourceDoc
        {
            get
            {
                return chkEmbedSourceDocument.Checked;
            }
            set
            {
                chkEmbedSourceDocument.Checked = value;
            }
        }

        public string EmbedFolder
        {
            get
            {
                return txtEmbedFolder.Text;
            }
            set
            {
                txtEmbedFolder.Text = value;
            }
        }

        public bool DeleteTempFiles
        {
            get
            {
                return chkDeleteTempFiles.Checked;
            }
            set
            {
                chkDeleteTempFiles.Checked = value;
            }
        }

        /// <summary>
        /// The getter casts the control's decimal to int. Assigning a value below the designer's
        /// Minimum of 1 makes NumericUpDown throw ArgumentOutOfRangeException.
        /// </summary>
        public int OlderThenDays
        {
            get
            {
                return (int)nupNoDays.Value;
            }
            set
            {
                nupNoDays.Value = value;
            }
        }

        /// <summary>
        /// Fallback shown when no embed folder is stored; the same path is built in renteBexMethods.
        /// </summary>
        string userTempFolder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "renteBex Embeded Docs");

        public renteBexConfig()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Both lists must be filled before GetiPaperSettings selects items in them, because
            // selection only matches existing items.
            LoadStationaries();
            LoadActionProfiles();

            // Read again here although the renteBexMethods constructor already read the registry.
            renteBexMethods.ReadRegistry();

            // Plugin settings come first, so the embed and delete checkboxes hold their stored
            // states when EnableControls runs.
            GetPluginSettings();
            GetiPaperSettings();

            EnableControls();

            // Set last, so the checkbox assignments above do not call back into renteBex through
            // their handlers.
            loaded = true;
        }

        private void GetiPaperSettings()
        {
            string stationery = renteBexMethods.GetSelectedStationery();
            // An empty stationery from renteBex maps to the None entry, which LoadStationaries
            // always adds first.
            Stationery = string.IsNullOrEmpty(stationery) ? Resources.noneValue : stationery;

            // This assignment fires cmbAction_SelectedIndexChanged, which is the only place that
            // fills the action list.
            ActionProfile = renteBexMethods.GetCurrentActionProfile();

            // Refreshes the three UI flags from renteBex before they are copied into the
            // checkboxes.
            renteBexMethods.GetiPaperUIOptions();

            EnableQueue = renteBexMethods.EnableQueue;
            AskOptions = renteBexMethods.AskOptions;
            ShowDropZone = renteBexMethods.ShowDropZone;
        }

        /// <summary>
        /// This only copies values into renteBexMethods. renteBex already got each change from the
        /// checkbox handlers, and WriteRegistry does not store these three flags.
        /// </summary>
        private void SetiPaperSettings()
        {
            renteBexMethods.EnableQueue = EnableQueue;
            renteBexMethods.AskOptions = AskOptions;
            renteBexMethods.ShowDropZone = ShowDropZone;
        }

        public void GetPluginSettings()
        {
            EmbedSourceDoc = renteBexMethods.EmbedSourceDoc;
            // An empty stored folder falls back to the temp-path default, so the text box is not
            // blank when the dialog opens.
            EmbedFolder = !string.IsNullOrEmpty(renteBexMethods.EmbedFolder) ? renteBexMethods.EmbedFolder : userTempFolder;
            DeleteTempFiles = renteBexMethods.DeleteTempFiles;
            OlderThenDays = renteBexMethods.OlderThenDays;
        }

        /// <summary>
        /// The values are held in memory only; they reach the registry when WriteRegistry runs
        /// afterward.
        /// </summary>
        public void SetPluginSettings()
        {
            renteBexMethods.EmbedSourceDoc = EmbedSourceDoc;
            renteBexMethods.EmbedFolder = EmbedFolder;
            renteBexMethods.DeleteTempFiles = DeleteTempFiles;
            renteBexMethods.OlderThenDays = OlderThenDays;
        }

        /// <summary>
        /// The folder controls follow the embed checkbox, and the day count follows the delete
        /// checkbox. For example, with embedding off the folder box and browse button are greyed
        /// out.
        /// </summary>
        private void EnableControls()
        {
            lblEmbedFolder.Enabled = EmbedSourceDoc;
            txtEmbedFolder.Enabled = EmbedSourceDoc;
            btnSearchEmbedFolder.Enabled = EmbedSourceDoc;

            nupNoDays.Enabled = DeleteTempFiles;
            lbldays.Enabled = DeleteTempFiles;
        }

        /// <summary>
        /// Only emptiness is checked, and only while embedding is on. The folder is not required to
        /// exist.
        /// </summary>
        private bool CheckFields()
        {
            if (EmbedSourceDoc && string.IsNullOrEmpty(EmbedFolder))
            {
                Utils.DisplayError(Resources.embedFolderEmpty, null);
                txtEmbedFolder.Focus();
                return false;
            }
            return true;
        }

        /// <summary>
        /// None always sits at index 0. A null or empty result from renteBex, including after a
        /// failed call, leaves None as the only entry.
        /// </summary>
        private void LoadStationaries()
        {
            cmbStationery.Items.Clear();
            cmbStationery.Items.Add(Resources.noneValue);

            string[] stationaries = renteBexMethods.GetStationaries();
            if (stationaries != null && stationaries.Length > 0)
            {
                foreach (var stationery in stationaries)
                {
                    cmbStationery.Items.Add(stationery);
                }
            }
        }

        /// <summary>
        /// Unlike the stationery list, this list gets no None entry, so it can end up empty.
        /// </summary>
        private void LoadActionProfiles()
        {
            cmbActionProfile.Items.Clear();

            string[] actionProfiles = renteBexMethods.GetActionProfiles();
            if (actionProfiles != null && actionProfiles.Length > 0)
            {
                foreach (var actionProfile in actionProfiles)
                {
                    cmbActionProfile.Items.Add(actionProfile);
                }
            }

        }

        /// <summary>
        /// Each item keeps its renteBex index so a check change can be sent back even if display
        /// names repeat.
        /// </summary>
        private void LoadActions()
        {
            listActions.Items.Clear();

            int actionsCount = renteBexMethods.GetActionsCount();

            for (int i = 0; i < actionsCount; i++)
            {
                var action = new renteBexAction() { Index = i, Name = renteBexMethods.GetActionNameByIndex(i), DisplayName = renteBexMethods.GetActionDisplayNameByIndex(i) };
                // The item carries renteBex's index, and its checked state comes from renteBex.
                listActions.Items.Add(action, renteBexMethods.IsActionEnabledByIndex(i));
            }
        }

        private void EnableActions(bool enable)
        {
            lblAction.Enabled = enable;
            cmbActionProfile.Enabled = enable;
            lblActions.Enabled = enable;
            listActions.Enabled = enable;
        }

        /// <summary>
        /// With None selected, or a stationery that has no linked profile, the user can pick any
        /// profile. A stationery that has a linked profile forces that profile and locks the
        /// profile and action controls.
        /// </summary>
        private void cmbStationery_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;

            if (Stationery == Resources.noneValue)
            {
                EnableActions(true);
            }
            else
            {
                string actionProfile = renteBexMethods.GetLinkedActionProfile(Stationery);
                if (string.IsNullOrEmpty(actionProfile))
                {
                    EnableActions(true);
                }
                else
                {
                    // This fires cmbAction_SelectedIndexChanged, which sends the pair and reloads
                    // the actions before the call below sends the pair again.
                    ActionProfile = actionProfile;
                    EnableActions(false);
                }
            }

            // Runs whichever branch was taken, so renteBex always gets the current pair.
            renteBexMethods.SetStationeryActionProfile(Stationery, ActionProfile);

            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// There is no loaded check, so this also runs when ActionProfile is set during load.
        /// </summary>
        private void cmbAction_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;

            // An error from renteBex is shown and the action list emptied, so no stale action is
            // switched.
            try
            {
                renteBexMethods.SetStationeryActionProfile(Stationery, ActionProfile);
                LoadActions();
            }
            catch (Exception ex)
            {
                listActions.Items.Clear();
                Utils.DisplayError("", ex);
            }

            this.Cursor = Cursors.Default;
        }

        private void chkAskOptions_CheckedChanged(object sender, EventArgs e)
        {
            if (!loaded)
                return;

            // Unlike the queue and drop-zone handlers, this call is not wrapped in try, so an
            // exception from renteBex leaves the handler.
            renteBexMethods.EnableAskOption(AskOptions);
        }

        private void chkEnableQueue_CheckedChanged(object sender, EventArgs e)
        {
            if (!loaded)
                return;

            try
            {
                renteBexMethods.EnableFileQueue(EnableQueue);
            }
            catch
            {
            }
        }

        private void chkShowDropZone_CheckedChanged(object sender, EventArgs e)
        {
            if (!loaded)
                return;

            try
            {
                renteBexMethods.EnableShowDropZone(ShowDropZone);
            }
            catch
            {
            }
        }

        /// <summary>
        /// ItemCheck is raised before the check mark changes, so assigning e.NewValue below keeps
        /// the old state. renteBex is addressed by the action's stored index, not by its position
        /// in the list.
        /// </summary>
        private void listActions_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (!loaded)
                return;

            try
            {
                renteBexAction action = listActions.Items[e.Index] as renteBexAction;
                // A change that renteBex does not take keeps the old check mark, and the user is told.
                if (!renteBexMethods.EnableActionByIndex(action.Index, e.NewValue == CheckState.Checked))
                {
                    e.NewValue = e.CurrentValue;
                    Utils.DisplayError(Resources.failedConnectiPaper, null);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// This is not guarded by loaded because it changes only which controls are enabled.
        /// </summary>
        private void chkEmbedSourceDocument_CheckedChanged(object sender, EventArgs e)
        {
            EnableControls();
        }

        private void btnSearchEmbedFolder_Click(object sender, EventArgs e)
        {
            Utils.ProcessSelectedFolder(txtEmbedFolder);
        }

        private void chkDeleteTempFiles_CheckedChanged(object sender, EventArgs e)
        {
            EnableControls();
        }

        /// <summary>
        /// Setting Cancel to true keeps the dialog open, so FormClosed and the save that follows
        /// never run with an empty embed folder.
        /// </summary>
        private void renteBexConfig_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = !CheckFields();
        }

        /// <summary>
        /// This runs only after FormClosing allowed the close. Both setters must copy values before
        /// WriteRegistry, because it writes what renteBexMethods holds.
        /// </summary>
        private void renteBexConfig_FormClosed(object sender, FormClosedEventArgs e)
        {
            SetiPaperSettings();
            SetPluginSettings();
            renteBexMethods.WriteRegistry();
        }
    }
}
