/*
 * Holds the plugin's settings and forwards calls to a renteBexRemoteServer. The constructor sets
 * the default embed folder, takes the queue, ask-options and drop-zone flags from the server, and
 * then lets stored registry values replace the plugin settings. Most server queries are wrapped in
 * try and return a fallback on any exception (null, an empty string, 0 or false). The Enable and
 * Show calls only skip a null server. Helper classes in the file supply list items that show one
 * text while carrying another value, plus file-name, message-box and folder-picker utilities.
 */
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using ixdeTor.Properties;
using renteBex.Interface;

namespace ixdeTor
{
    /// <summary>
    /// Wraps the renteBex remote server and holds the plugin settings kept in the user's registry.
    /// </summary>
    public class renteBexMethods
    {
        // Plugin Settings

        public bool DeleteTempFiles { get; set; } = true;
        /// <summary>
        /// The default of 1 stays when the registry has no value for it.
        /// </summary>
        public int OlderThenDays { get; set; } = 1;
        /// <summary>
        /// These three flags mirror renteBex's own state and are never written to the registry.
        /// </summary>
        public bool EnableQueue { get; set; }
        public bool AskOptions { get; set; }
        public bool ShowDropZone { get; set; }
        public bool EmbedSourceDoc { get; set; }     
        public string EmbedFolder { get; set; }

        /// <summary>
        /// A fixed subfolder name under the user's temp path. It is only used as a path here and is
        /// not created.
        /// </summary>
        private string userTempFolder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "renteBex Embeded Docs");
        private renteBexRemoteServer rentebex = new renteBexRemoteServer();

        /// <summary>
        /// Field initializers, including registryPath below, run before this body whatever their
        /// textual order. Registry values read last replace the defaults set first.
        /// </summary>
        public renteBexMethods()
        {          
            EmbedFolder = userTempFolder;

            // This call is not wrapped in try, so an exception from the server leaves the
            // constructor.
            GetiPaperUIOptions();
            ReadRegistry();
        }

        /// <summary>
        /// Relative to HKEY_CURRENT_USER, so each Windows user keeps separate settings.
        /// </summary>
        private string registryPath = @"SOFTWARE\Northwind Labs\ixdeTor\Config";

        /// <summary>
        /// Returns true only if renteBex is installed and its API is enabled, and it was already
        /// started or became ready after being started. Each failing step shows its own message.
        /// The wait runs whether or not Start succeeded, so one call can show two messages.
        /// </summary>
        public bool CheckIsStartedRentebex()
        {
            bool ret = true;
            if (rentebex.IsInstalled)
            {
                if (rentebex.IsApiEnabled() == true)
                {
                    if (!rentebex.IsStarted()) {
                        if (!rentebex.Start()) {
                            Utils.DisplayError(Resources.failedStartiPaper, null);
                            ret = false;
                        }
                        // Waits with an argument of 3 for renteBex to become ready.
                        if (!rentebex.WaitWhileReady(3)) {                        
                            Utils.DisplayError(Resources.failedConnectiPaper, null);
                            ret = false;
                        }
                    }
                }
                else
                {
                    Utils.DisplayError(Resources.apiNotEnabled, null);
                    ret = false;
                }
            }
            else
            {
                Utils.DisplayError(Resources.renteBexNotInstalled, null);
                ret = false;
            }
            return ret;
        }

        public void GetiPaperUIOptions()
        {
            if (rentebex == null)
                return;

            EnableQueue = rentebex.IsQueueEnabled();
            AskOptions = rentebex.IsAskOptionsEnabled();
            ShowDropZone = rentebex.IsDropZoneDisplayed();
        }

        /// <summary>
        /// Values are stored as strings. Booleans match when the lowercased text is "true", so a
        /// stored "True" from bool.ToString reads back as true. A missing key changes nothing. A
        /// stored day count that is not a number makes int.Parse throw; the three values read
        /// before it stay, and the day count keeps its previous value.
        /// </summary>
        public void ReadRegistry()
        {
            try
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(registryPath))
                {
                    if (key != null)
                    {
                        EmbedSourceDoc = key.GetValue("EmbedSourceDoc", "false").ToString().ToLower() == "true";
                        EmbedFolder = key.GetValue("EmbedFolder", userTempFolder).ToString();
                        DeleteTempFiles = key.GetValue("DeleteTempFiles", "true").ToString().ToLower() == "true";
                        OlderThenDays = int.Parse(key.GetValue("OlderThAnDays", "1").ToString());
                        key.Close();
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// CreateSubKey opens the key or creates it. Every value is written as a string, in the
        /// form ReadRegistry parses back.
        /// </summary>
        public void WriteRegistry()
        {
            try
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(registryPath))
                {
                    if (key != null)
                    {
                        key.SetValue("EmbedSourceDoc", EmbedSourceDoc.ToString());
                        key.SetValue("EmbedFolder", EmbedFolder);
                        key.SetValue("DeleteTempFiles", DeleteTempFiles.ToString());
                        key.SetValue("OlderThAnDays", OlderThenDays.ToString());
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The calls below forward directly, so exceptions from the server reach the caller.
        /// </summary>
        public void EnableAskOption(bool askOption)
        {
            if (rentebex == null)
                return;

            rentebex.EnableAskOptions(askOption);
        }

        public void EnableFileQueue(bool enable)
        {
            if (rentebex == null)
                return;

            rentebex.EnableQueue(enable);
        }

        public void EnableShowDropZone(bool show)
        {
            if (rentebex == null)
                return;

            rentebex.ShowDropZone(show);
        }

        public void ShowFileQueue()
        {
            if (rentebex == null)
                return;

            rentebex.ShowFileQueue();
        }

        /// <summary>
        /// Null on failure. LoadStationaries treats it like an empty list.
        /// </summary>
        public string[] GetStationaries()
        {
            try
            {
                return rentebex.EnumStationeries();
            }
            catch
            {
                return null;
            }
        }

        public string GetSelectedStationery()
        {
            try
            {
                return rentebex.GetSelectedStationery();
            }
            catch { return string.Empty; }
        }

        public string[] GetActionProfiles()
        {
            try
            {
                return rentebex.GetActionProfiles();
            }
            catch { return null; }
        }

        public string GetCurrentActionProfile()
        {
            try
            {
                return rentebex.GetCurrentActionProfile();
            }
            catch { return string.Empty; }
        }

        /// <summary>
        /// Returns 0 on failure, so LoadActions adds no rows.
        /// </summary>
        public int GetActionsCount()
        {
            try
            {
                return rentebex.GetActionsCount();
            }
            catch { return 0; }
        }

        public string GetLinkedActionProfile(string stationery)
        {
            try
            {
                return rentebex.GetStationeryActionProfile(stationery);
            }
            catch { return string.Empty; }
        }

        /// <summary>
        /// Null on failure, which then becomes the action's Name.
        /// </summary>
        public string GetActionNameByIndex(int actionIndex)
        {
            try
            {
                 return rentebex.GetActionNameByIndex(actionIndex);
            }
            catch {  return null;  }
        }

        public string GetActionDisplayNameByIndex(int actionIndex)
        {
            try
            {
                return rentebex.GetActionDisplayNameByIndex(actionIndex);
            }
            catch { return null; }
        }

        public bool IsActionEnabledByIndex(int actionIndex)
        {
            try
            {
                return rentebex.IsActionEnabledByIndex(actionIndex);
            }
            catch { return false; }
        }

        /// <summary>
        /// False on failure, which makes the dialog's ItemCheck handler keep the old check mark.
        /// </summary>
        public bool EnableActionByIndex(int actionIndex, bool enable)
        {
            try
            {
                return rentebex.EnableActionByIndex(actionIndex, enable);
            }
            catch { return false; }
        }

        /// <summary>
        /// The None entry is turned into an empty string before it reaches renteBex.
        /// </summary>
        public void SetStationeryActionProfile(string stationery, string actionProfile)
        {
            if (rentebex == null)
                return;

            // For example, picking the None entry sends "" to SelectStationery, while any other
            // name is passed through unchanged. The profile is set after the stationery.
            string stat = stationery == Resources.noneValue ? string.Empty : stationery;
            rentebex.SelectStationery(stat);
            rentebex.SetCurrentActionProfile(actionProfile);
        }

        /// <summary>
        /// Returns false on any exception as well as when the server reports failure. The third
        /// argument is passed as given.
        /// </summary>
        public bool ProcessFile(string pdfFile, string attachmentFile)
        {
            try
            {
                return rentebex.ProcessFile(pdfFile, attachmentFile, 0);
            }
            catch { return false; }
        }
    }

    /// <summary>
    /// List controls show Text through ToString, while Tag carries a separate string for the
    /// caller.
    /// </summary>
    public class CheckListBoxItem
    {
        public string Tag;
        public string Text;
        public override string ToString()
        {
            return Text;
        }
    }

    /// <summary>
    /// Index defaults to -1 until set from renteBex's action index; the list box shows DisplayName.
    /// </summary>
    public class renteBexAction
    {   
        public string Name { get; set; } = "";
        public string DisplayName { get; set; } = "";
        public int Index { get; set; } = -1;

        public override string ToString()
        {
            return DisplayName;
        }
    }

    /// <summary>
    /// Static helpers shared by the plugin's forms.
    /// </summary>
    public class Utils
    {
        /// <summary>
        /// Caption for every message box shown here. The static constructor makes it empty rather
        /// than null.
        /// </summary>
        public static string AppTitle { get; set; }

        static Utils()
        {
            AppTitle = "";
        }

        /// <summary>
        /// For example, "a:b.txt" returns false because ':' is among the platform's invalid
        /// file-name characters.
        /// </summary>
        public static bool IsValidFileName(string fileName)
        {
            char[] invalidChars = System.IO.Path.GetInvalidFileNameChars();                       

            return fileName.IndexOfAny(invalidChars) < 0;
        }

        /// <summary>
        /// Compares names case-insensitively, ignoring folder and extension, and returns false on
        /// the first match. For example, "C:\x\Report.pdf" against "D:\y\report.PDF" counts as
        /// taken.
        /// </summary>
        public static bool CheckName(string name, string[] names)
        {
            if (names != null)
            {
                foreach (string n in names)
                {
                    if (Path.GetFileNameWithoutExtension(n.ToLower()) == Path.GetFileNameWithoutExtension(name.ToLower()))
                        return false;                    
                }
            }

            return true;
        }

        /// <summary>
        /// Looks only at files in the destination that share filePath's extension, and appends "
        /// (1)", " (2)" and so on until no base name matches. For example, "C:\t\a.pdf" with
        /// "a.pdf" and "a (1).pdf" in the destination gives "C:\t\a (2).pdf". The result keeps
        /// filePath's folder, not the destination. A missing destination, or an exception, returns
        /// the value reached so far, which is filePath itself when no suffix was tried.
        /// </summary>
        public static string GetUniqueFilename(string filePath, string destinationFolderPath)
        {          
            string uniqueFilePath = filePath;

            try
            {
                if (System.IO.Directory.Exists(destinationFolderPath))
                {
                    string[] files = System.IO.Directory.GetFiles(destinationFolderPath, "*" + System.IO.Path.GetExtension(filePath));
                    
                    if (files.Length > 0)
                       
                    {
                        if (!CheckName(filePath, files))
                        {
                            int i = 1;
                            while (true)
                            {
                                uniqueFilePath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(filePath), System.IO.Path.GetFileNameWithoutExtension(filePath) + " (" + i.ToString() + ")" + System.IO.Path.GetExtension(filePath));

                                if (CheckName(uniqueFilePath, files))
                                    break;

                                i++;
                            }

                        }
                    }                   


                }

            }
            catch
            {
            }

            return uniqueFilePath;
        }

        /// <summary>
        /// Slashes become backslashes first, and then every invalid file-name character is
        /// replaced. For a folder the backslash is kept, so separators survive: "a/b:c" gives
        /// "a\b_c" as a folder and "a_b_c" as a file name. An empty string is returned unchanged.
        /// </summary>
        public static string ReplaceInvalidChars(string systemFileName, bool isFolder, string replacement = "_")
        {
            if (systemFileName != "")
            {
                systemFileName = systemFileName.Replace('/', '\\');

                foreach (char ch in System.IO.Path.GetInvalidFileNameChars())
                {
                    if (!isFolder || (isFolder && ch != '\\'))
                    {
                        systemFileName = systemFileName.Replace(ch.ToString(), replacement);
                    }
                }
            }

            return systemFileName;
        }

        public static void DisplayMessage(string message)
        {
            MessageBox.Show(message, AppTitle);
        }

        /// <summary>
        /// Appends each exception's message and stack trace, following InnerException down the
        /// chain. With an empty error text the shown message starts with a line break.
        /// </summary>
        public static void DisplayError(string error, Exception ex)
        {
            string text = error;
            while (ex != null)
            {
                text += "\r\n" + ex.Message + "\r\n" + ex.StackTrace;
                ex = ex.InnerException;
            }
            MessageBox.Show(text, AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        /// <summary>
        /// The dialog starts in initialFolder only if that folder exists. Cancelling returns an
        /// empty string.
        /// </summary>
        private static string SelectFolder(string initialFolder)
        {
            using (FolderBrowserDialog folderDlg = new FolderBrowserDialog())
            {
                if (!string.IsNullOrEmpty(initialFolder) && System.IO.Directory.Exists(initialFolder))
                    folderDlg.SelectedPath = initialFolder;

                if (folderDlg.ShowDialog() != DialogResult.OK)
                    return "";

                return folderDlg.SelectedPath;
            }
        }

        /// <summary>
        /// A cancelled dialog leaves the text box unchanged.
        /// </summary>
        public static void ProcessSelectedFolder(System.Windows.Forms.TextBox textBox)
        {
            string text = Utils.SelectFolder(textBox.Text);
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            textBox.Text = text;
        }
    }
}
