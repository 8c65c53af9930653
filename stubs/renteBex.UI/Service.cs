// Stand-in for renteBex.UI's remote API. Every operation reads or changes the settings file
// (renteBex.NET/renteBex.xml in the user's application-data folder; the README shows its format)
// and saves it. No stationery is printed: processing copies the files into an output folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Xml;
using renteBex.Interface.ServiceReference1;

namespace renteBex.UI
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single)]
    public class Service : IiPaperWebService
    {
        /// <summary>
        /// Named events stay open, or the name would vanish before a waiter opens it.
        /// </summary>
        private static readonly List<EventWaitHandle> finished = new List<EventWaitHandle>();
        private static int lastId;
        private readonly bool readOnly;
        private XmlDocument imported;
        public readonly ManualResetEvent Exited = new ManualResetEvent(false);

        /// <param name="readOnly">Changes stay in memory and the settings file is left as it is.</param>
        public Service(bool readOnly = false)
        {
            this.readOnly = readOnly;
        }

        public static string SettingsFile
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "renteBex.NET", "renteBex.xml"); }
        }

        private XmlDocument Load()
        {
            if (imported != null) return imported;
            var doc = new XmlDocument();
            if (File.Exists(SettingsFile)) doc.Load(SettingsFile);
            else doc.AppendChild(doc.CreateElement("renteBex"));
            if (readOnly) imported = doc;
            return doc;
        }

        private void Save(XmlDocument doc)
        {
            if (readOnly) return;
            Directory.CreateDirectory(Path.GetDirectoryName(SettingsFile));
            doc.Save(SettingsFile);
        }

        /// <summary>
        /// Loads the settings, applies a change and saves them; false when the change refused.
        /// </summary>
        private bool Change(Func<XmlDocument, bool> change)
        {
            XmlDocument doc = Load();
            if (!change(doc)) return false;
            Save(doc);
            return true;
        }

        private static XmlElement Section(XmlDocument doc, string name)
        {
            XmlElement e = doc.DocumentElement[name];
            if (e == null) e = (XmlElement)doc.DocumentElement.AppendChild(doc.CreateElement(name));
            return e;
        }

        private static XmlElement Named(XmlElement parent, string tag, string name)
        {
            if (parent == null || name == null) return null;
            return parent.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.Name == tag && e.GetAttribute("name") == name);
        }

        private static string[] Names(XmlElement parent, string tag)
        {
            if (parent == null) return new string[] { };
            return parent.ChildNodes.OfType<XmlElement>().Where(e => e.Name == tag).Select(e => e.GetAttribute("name")).ToArray();
        }

        // Options: general/<name> Value="True|False".
        private bool GetOption(string name)
        {
            XmlElement e = Load().DocumentElement["general"]?[name];
            return e != null && e.GetAttribute("Value").ToLower() == "true";
        }

        private void SetOption(string name, bool value)
        {
            Change(doc =>
            {
                XmlElement general = Section(doc, "general");
                XmlElement e = general[name] ?? (XmlElement)general.AppendChild(doc.CreateElement(name));
                e.SetAttribute("Value", value.ToString());
                return true;
            });
        }

        // Stationeries: stationeries/stationery, the selected one named by stationeries@selected.
        private XmlElement Stationery(XmlDocument doc, string name)
        {
            return Named(doc.DocumentElement["stationeries"], "stationery", name);
        }

        private string GetStationery(string name, string attribute, string neutral)
        {
            XmlElement s = Stationery(Load(), name);
            return s == null ? neutral : s.GetAttribute(attribute);
        }

        private bool SetStationery(string name, string attribute, string value)
        {
            return Change(doc =>
            {
                XmlElement s = Stationery(doc, name);
                s?.SetAttribute(attribute, value);
                return s != null;
            });
        }

        // Action profiles: action-profiles/action-profile, the current one named by action-profiles@current.
        private XmlElement Profile(XmlDocument doc, string name)
        {
            return Named(doc.DocumentElement["action-profiles"], "action-profile", name);
        }

        private XmlElement CurrentProfile(XmlDocument doc)
        {
            return Profile(doc, doc.DocumentElement["action-profiles"]?.GetAttribute("current"));
        }

        private XmlElement Action(XmlDocument doc, string name)
        {
            return Named(CurrentProfile(doc), "action", name);
        }

        private XmlElement ActionAt(XmlDocument doc, int index)
        {
            XmlElement[] actions = CurrentProfile(doc)?.ChildNodes.OfType<XmlElement>().Where(e => e.Name == "action").ToArray();
            return actions != null && index >= 0 && index < actions.Length ? actions[index] : null;
        }

        private static string GetProperty(XmlElement action, string name)
        {
            return Named(action, "property", name)?.GetAttribute("value");
        }

        private static bool SetProperty(XmlElement action, string name, string value)
        {
            if (action == null || string.IsNullOrEmpty(name)) return false;
            XmlElement p = Named(action, "property", name);
            if (p == null)
            {
                p = (XmlElement)action.AppendChild(action.OwnerDocument.CreateElement("property"));
                p.SetAttribute("name", name);
            }
            p.SetAttribute("value", value);
            return true;
        }

        private bool ChangeAction(string action, Func<XmlElement, bool> change)
        {
            return Change(doc => { XmlElement a = Action(doc, action); return a != null && change(a); });
        }

        private bool ChangeActionAt(int index, Func<XmlElement, bool> change)
        {
            return Change(doc => { XmlElement a = ActionAt(doc, index); return a != null && change(a); });
        }

        /// <summary>
        /// Reads a profile in its element form: action-profile holding action elements.
        /// </summary>
        private static XmlElement ParseProfile(XmlDocument doc, string xml)
        {
            try
            {
                var source = new XmlDocument();
                source.LoadXml(xml);
                if (source.DocumentElement.Name != "action-profile") return null;
                return (XmlElement)doc.ImportNode(source.DocumentElement, true);
            }
            catch (XmlException)
            {
                return null;
            }
        }

        public bool ImportSettings(string settingsFilePath)
        {
            try
            {
                var doc = new XmlDocument();
                doc.Load(settingsFilePath);
                if (doc.DocumentElement.Name != "renteBex") return false;
                if (readOnly) imported = doc;
                Save(doc);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool ExportSettings(string settingsFilePath)
        {
            try
            {
                Load().Save(settingsFilePath);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The client edition is installed in the renteBex.NET folder.
        /// </summary>
        public bool IsClient()
        {
            string exe = System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName;
            return Path.GetFileName(Path.GetDirectoryName(exe)) == "renteBex.NET";
        }

        public void ExitApp()
        {
            Exited.Set();
        }

        public string[] EnumStationeries()
        {
            return Names(Load().DocumentElement["stationeries"], "stationery");
        }

        /// <summary>
        /// "" clears the selection; an unknown name changes nothing.
        /// </summary>
        public bool SelectStationery(string name)
        {
            return Change(doc =>
            {
                if (name != "" && Stationery(doc, name) == null) return false;
                Section(doc, "stationeries").SetAttribute("selected", name);
                return true;
            });
        }

        public string GetSelectedStationery()
        {
            string name = Load().DocumentElement["stationeries"]?.GetAttribute("selected") ?? "";
            return Stationery(Load(), name) == null ? "" : name;
        }

        public string GetSelectedStationeryPath()
        {
            return GetStationeryPath(GetSelectedStationery());
        }

        public string GetStationeryPath(string name)
        {
            return GetStationery(name, "path", "");
        }

        public int GetStationeryRepeatLastPages(string name)
        {
            int value;
            return int.TryParse(GetStationery(name, "repeat-last-pages", "-1"), out value) ? value : 0;
        }

        public void SetStationeryRepeatLastPages(string name, int value)
        {
            SetStationery(name, "repeat-last-pages", value.ToString());
        }

        public bool GetStationeryIsOverlay(string name)
        {
            return GetStationery(name, "overlay", "").ToLower() == "true";
        }

        public void SetStationeryIsOverlay(string name, bool value)
        {
            SetStationery(name, "overlay", value.ToString());
        }

        public bool GetStationeryDoNotApplyDiffOrientation(string name)
        {
            return GetStationery(name, "no-diff-orientation", "").ToLower() == "true";
        }

        public void SetStationeryDoNotApplyDiffOrientation(string name, bool value)
        {
            SetStationery(name, "no-diff-orientation", value.ToString());
        }

        public string GetStationerySkipPageRange(string name)
        {
            return GetStationery(name, "skip-pages", "");
        }

        public void SetStationerySkipPageRange(string name, string range)
        {
            SetStationery(name, "skip-pages", range ?? "");
        }

        public string GetStationeryActionProfile(string name)
        {
            return GetStationery(name, "action-profile", "");
        }

        /// <summary>
        /// "" removes the link; an unknown profile is refused.
        /// </summary>
        public bool SetStationeryActionProfile(string stationeryName, string actionProfileName)
        {
            if (!string.IsNullOrEmpty(actionProfileName) && Profile(Load(), actionProfileName) == null) return false;
            return SetStationery(stationeryName, "action-profile", actionProfileName ?? "");
        }

        public void ConfigureStationeryPlugin()
        {
            // The plug-in's dialog runs in the caller's process, from renteBex.dll.
        }

        public string[] GetActionProfiles()
        {
            return Names(Load().DocumentElement["action-profiles"], "action-profile");
        }

        public string GetCurrentActionProfile()
        {
            return CurrentProfile(Load())?.GetAttribute("name") ?? "";
        }

        public void SetCurrentActionProfile(string actionProfile)
        {
            Change(doc =>
            {
                if (Profile(doc, actionProfile) == null) return false;
                Section(doc, "action-profiles").SetAttribute("current", actionProfile);
                return true;
            });
        }

        public bool AddActionProfile(string name, string xmlContent)
        {
            return Change(doc =>
            {
                XmlElement profile = ParseProfile(doc, xmlContent);
                if (string.IsNullOrEmpty(name) || profile == null || Profile(doc, name) != null) return false;
                profile.SetAttribute("name", name);
                Section(doc, "action-profiles").AppendChild(profile);
                return true;
            });
        }

        public bool RemoveActionProfile(string name)
        {
            return Change(doc =>
            {
                XmlElement profile = Profile(doc, name);
                if (profile == null) return false;
                profile.ParentNode.RemoveChild(profile);
                return true;
            });
        }

        /// <summary>
        /// Replaces the named profile's actions with those of the XML, adding the profile when new.
        /// </summary>
        public bool LoadActionProfileFromXml(string name, string xmlContent)
        {
            return Change(doc =>
            {
                XmlElement profile = ParseProfile(doc, xmlContent);
                if (string.IsNullOrEmpty(name) || profile == null) return false;
                profile.SetAttribute("name", name);
                XmlElement old = Profile(doc, name);
                if (old != null) old.ParentNode.ReplaceChild(profile, old);
                else Section(doc, "action-profiles").AppendChild(profile);
                return true;
            });
        }

        public string SaveActionProfileToXml(string name)
        {
            return Profile(Load(), name)?.OuterXml ?? "";
        }

        /// <summary>
        /// Replaces the current profile's actions with those of the XML.
        /// </summary>
        public bool LoadActionsFromXML(string xml)
        {
            return Change(doc =>
            {
                XmlElement current = CurrentProfile(doc);
                XmlElement profile = ParseProfile(doc, xml);
                if (current == null || profile == null) return false;
                profile.SetAttribute("name", current.GetAttribute("name"));
                current.ParentNode.ReplaceChild(profile, current);
                return true;
            });
        }

        public string[] EnumActions()
        {
            return Names(CurrentProfile(Load()), "action");
        }

        public bool IsActionEnabled(string name)
        {
            return Action(Load(), name)?.GetAttribute("enabled").ToLower() == "true";
        }

        public void EnableAction(string name, bool enable)
        {
            ChangeAction(name, a => { a.SetAttribute("enabled", enable.ToString()); return true; });
        }

        public string[] GetActionPropertyNames(string actionName)
        {
            return Names(Action(Load(), actionName), "property");
        }

        public bool SetActionPropertyString(string action, string name, string value)
        {
            return ChangeAction(action, a => SetProperty(a, name, value ?? ""));
        }

        public bool SetActionPropertyBool(string action, string name, bool value)
        {
            return ChangeAction(action, a => SetProperty(a, name, value.ToString()));
        }

        public bool SetActionPropertyInt32(string action, string name, int value)
        {
            return ChangeAction(action, a => SetProperty(a, name, value.ToString()));
        }

        public string GetActionPropertyString(string action, string name)
        {
            return GetProperty(Action(Load(), action), name) ?? "";
        }

        public bool GetActionPropertyBool(string action, string name)
        {
            return GetActionPropertyString(action, name).ToLower() == "true";
        }

        public int GetActionPropertyInt32(string action, string name)
        {
            int value;
            return int.TryParse(GetProperty(Action(Load(), action), name), out value) ? value : -1;
        }

        public int GetActionsCount()
        {
            return EnumActions().Length;
        }

        public string GetActionNameByIndex(int index)
        {
            return ActionAt(Load(), index)?.GetAttribute("name") ?? "";
        }

        public string GetActionDisplayNameByIndex(int index)
        {
            return ActionAt(Load(), index)?.GetAttribute("display-name") ?? "";
        }

        public bool EnableActionByIndex(int index, bool enable)
        {
            return ChangeActionAt(index, a => { a.SetAttribute("enabled", enable.ToString()); return true; });
        }

        public bool IsActionEnabledByIndex(int index)
        {
            return ActionAt(Load(), index)?.GetAttribute("enabled").ToLower() == "true";
        }

        public string[] GetActionPropertyNamesByIndex(int index)
        {
            return Names(ActionAt(Load(), index), "property");
        }

        public string GetActionPropertyValueByIndex(int index, string propertyName)
        {
            return GetProperty(ActionAt(Load(), index), propertyName) ?? "";
        }

        public bool SetActionPropertyValueByIndex(int index, string propertyName, string propertyValue)
        {
            return ChangeActionAt(index, a => SetProperty(a, propertyName, propertyValue ?? ""));
        }

        public bool IsAskOptionsEnabled()
        {
            return GetOption("ask-options");
        }

        public void EnableAskOptions(bool enable)
        {
            SetOption("ask-options", enable);
        }

        public bool IsQueueEnabled()
        {
            return GetOption("file-queue");
        }

        public void EnableQueue(bool enable)
        {
            SetOption("file-queue", enable);
        }

        public bool IsDropZoneDisplayed()
        {
            return GetOption("drop-zone");
        }

        public void ShowDropZone(bool show)
        {
            SetOption("drop-zone", show);
        }

        public bool IsAutoStationerySelectionEnabled()
        {
            return GetOption("auto-stationery");
        }

        public void EnableAutoStationerySelection(bool enable)
        {
            SetOption("auto-stationery", enable);
        }

        public bool IsStartDocumentDetectionEnabled()
        {
            return GetOption("start-document-detection");
        }

        public void EnableStartDocumentDetection(bool enable)
        {
            SetOption("start-document-detection", enable);
        }

        /// <summary>
        /// Returns the new job's id, 0 when the PDF does not exist. With the file queue on, the job
        /// waits in queue/file until ProcessQueue; otherwise it is processed at once.
        /// </summary>
        public int ProcessFile(string pdfFile, string attachmentFile)
        {
            if (string.IsNullOrEmpty(pdfFile) || !File.Exists(pdfFile)) return 0;
            int id = Interlocked.Increment(ref lastId);
            bool queued = IsQueueEnabled();
            if (queued)
            {
                Change(doc =>
                {
                    XmlElement job = (XmlElement)Section(doc, "queue").AppendChild(doc.CreateElement("file"));
                    job.SetAttribute("id", id.ToString());
                    job.SetAttribute("pdf", pdfFile);
                    job.SetAttribute("attachment", attachmentFile ?? "");
                    return true;
                });
            }
            if (!queued) Process(id, pdfFile, attachmentFile);
            return id;
        }

        public bool ProcessQueue()
        {
            XmlElement[] jobs = null;
            Change(doc =>
            {
                XmlElement queue = Section(doc, "queue");
                jobs = queue.ChildNodes.OfType<XmlElement>().ToArray();
                queue.RemoveAll();
                return true;
            });
            foreach (XmlElement job in jobs)
                Process(int.Parse(job.GetAttribute("id")), job.GetAttribute("pdf"), job.GetAttribute("attachment"));
            return true;
        }

        /// <summary>
        /// Processes a file given on the command line; true when it succeeded.
        /// </summary>
        public bool ProcessNow(string pdfFile, string attachmentFile)
        {
            return File.Exists(pdfFile) && Process(0, pdfFile, attachmentFile) == "";
        }

        /// <summary>
        /// Copies the PDF and the attachment into the output folder beside the settings file, then
        /// writes the result file (success, error message, cancelled) and sets the job's event.
        /// </summary>
        private string Process(int id, string pdfFile, string attachmentFile)
        {
            string error = "";
            try
            {
                string output = Path.Combine(Path.GetDirectoryName(SettingsFile), "output");
                Directory.CreateDirectory(output);
                File.Copy(pdfFile, Path.Combine(output, Path.GetFileName(pdfFile)), true);
                if (!string.IsNullOrEmpty(attachmentFile))
                    File.Copy(attachmentFile, Path.Combine(output, Path.GetFileName(attachmentFile)), true);
            }
            catch (Exception e)
            {
                error = e.Message;
            }
            if (id == 0) return error;
            string name = string.Format("renteBexNETAPI_{0}_{1}", System.Diagnostics.Process.GetCurrentProcess().SessionId, id);
            File.WriteAllLines(Path.Combine(Path.GetTempPath(), name + ".tmp"), new[] { (error == "").ToString(), error, "False" });
            var done = new EventWaitHandle(false, EventResetMode.ManualReset, name);
            lock (finished) finished.Add(done);
            done.Set();
            return error;
        }
    }
}
