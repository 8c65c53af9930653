/*
 * Controls a separate renteBex.UI process from this one. It finds the executable, either running
 * or installed, and can start it. It forwards settings, stationery, action and queue requests over
 * a net.tcp WCF endpoint whose port comes from the Windows session. Each file job handed over by
 * ProcessFile or StartProcessFile gets a job id, and a Waiter for that id either blocks the caller
 * or is queued for the shared background thread. That thread raises ProcessingFinished on this
 * instance once the UI process signals that the job is done. The constructor fills exePath and
 * IsInstalled and starts that thread, so every other member depends on it having run.
 */
using System;
using System.Xml;
using System.Diagnostics;
using System.ServiceModel;
namespace renteBex.Interface
{
    /// <summary>
    /// Client-side proxy for the renteBex.UI process. Every public operation opens a fresh WCF
    /// channel through GetInterface, makes one call and disposes it; any failure, including "not
    /// running", is swallowed and turned into a neutral result (false, empty string, empty array,
    /// null, 0 or -1), so callers cannot tell a refused request from an unreachable server.
    /// </summary>
    public class renteBexRemoteServer
    {
        /// <summary>
        /// Used only to build the Program Files fallback path in InitPath; Start launches whatever
        /// exePath holds.
        /// </summary>
        private const string ExeName = "renteBex.UI.exe";
        /// <summary>
        /// Name without extension, as GetProcessesByName expects; it matches processes of that name
        /// anywhere on the local machine.
        /// </summary>
        private const string ProcessName = "renteBex.UI";
        /// <summary>
        /// Chooses the installation folder in InitPath; the constructor sets it to false.
        /// </summary>
        private bool server;
        /// <summary>
        /// Full path of renteBex.UI.exe, set by InitPath; reset to empty when path detection
        /// throws.
        /// </summary>
        private string exePath = "";
        /// <summary>
        /// Static, so the constructors of later instances see that a handler was already added and
        /// skip adding another.
        /// </summary>
        private static bool resolveHandlerAdded = false;
        // Helper to dispose Process objects returned by GetProcessesByName.
        private static void DisposeProcesses(params Process[] processes)
        {
            try
            {
                // Null and empty arrays are accepted and do nothing.
                if (processes == null || processes.Length == 0) return;
                foreach (var p in processes)
                {
                    // Each Process gets its own try, so a failing Dispose does not leave the rest
                    // undisposed.
                    try { p.Dispose(); } catch { }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="renteBexRemoteServer"/> class.
        /// </summary>
        public renteBexRemoteServer()
        {
            // Always false here, so InitPath looks under the "renteBex.NET" folder and never under
            // the server folder.
            server = false;
            // This must run before the IsInstalled check below, which reads the value InitPath
            // sets.
            InitPath(server);
            // Only the first installed instance adds its handler to the AppDomain, so instances do
            // not stack handlers; the handler of one that is not installed only returns null.
            if (IsInstalled && !resolveHandlerAdded)
            {
                resolveHandlerAdded = true;
                // From now on, an assembly the runtime cannot find is looked up by file name in
                // the installation directory, through CurrentDomain_AssemblyResolve.
                AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
            }
            // On the first construction this starts the shared polling thread; later calls return
            // at once because the thread field is already set.
            Waiter.StartupWaiter();
        }
        /// <summary>
        /// Resolves the assembly handler. For the officially supported scenario
        /// the installed renteBex.UI.exe will be used so that both controller and UI use the same assemblies
        /// </summary>
        /// <param name="sender">The sender. The object from which the event is started</param>
        /// <param name="args">The <see cref="ResolveEventArgs"/> instance containing the event data.</param>
        /// <returns>
        /// null if it was not able to find the real assembly.
        /// </returns>
        System.Reflection.Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            int n;
            String name, fullPath;
            System.Reflection.Assembly assembly;
            // IsInstalled and exePath were fixed at construction, so this handler keeps using the
            // directory found then.
            if (IsInstalled)
            {
                var path = GetExeDirectory();
                n = args.Name.IndexOf(',');
                // The simple name is the text before the first comma, so "renteBex.Core,
                // Culture=neutral" becomes "renteBex.Core.dll". A name with no comma, or one whose
                // comma is its first character, is used whole.
                name = n > 0 ? args.Name.Substring(0, n) + ".dll" : args.Name + ".dll";
                fullPath = System.IO.Path.Combine(path, name);
                try
                {
                    // A missing or unloadable file yields null, which tells the runtime this
                    // handler could not resolve the assembly.
                    assembly = System.Reflection.Assembly.LoadFrom(fullPath);
                }
                catch
                {
                    assembly = null;
                }
            }
            else return null;
            return assembly;
        }
        /// <summary>
        /// Determines whether the renteBex.UI API is enabled for external applications. It reads the settings file from the ApplicationData folder.
        /// </summary>
        /// <returns>
        /// <c>true</c> if API enabled; otherwise, <c>false</c>.
        /// </returns>
        public bool IsApiEnabled()
        {
            try
            {
                var dir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                // The settings file is read from the current user's ApplicationData folder, under
                // renteBex.NET\renteBex.xml.
                dir = System.IO.Path.Combine(dir, "renteBex.NET", "renteBex.xml");
                XmlDocument doc = new XmlDocument();
                doc.Load(dir);
                // Reads the Value attribute at root, then general, then client-api, and compares
                // it ignoring case. A missing file, element or attribute throws, and the catch
                // turns that into false.
                return doc.DocumentElement["general"]["client-api"].Attributes["Value"].Value.ToLower() == "true";
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Gets the exe directory.
        /// </summary>
        /// <returns>
        /// The renteBex.UI installation directory.
        /// </returns>
        internal string GetExeDirectory()
        {
            // Returns the folder of exePath, whether that came from the running process or from
            // the Program Files fallback.
            return System.IO.Path.GetDirectoryName(exePath);
        }
        /// <summary>
        /// Starts the renteBex.UI application instance if it is not already running.
        /// </summary>
        /// <returns>
        /// <c>true</c> if the process is running or successfully started.
        /// </returns>
        public bool Start()
        {
            try
            {
                var processes = System.Diagnostics.Process.GetProcessesByName(ProcessName);
                try
                {
                    // Any process with that name counts as started, whatever its session or path.
                    if (processes.Length != 0) return true;
                    else
                    {
                        if (IsInstalled)
                        {
                            // Launches exePath and returns at once, before the UI accepts calls;
                            // WaitWhileReady polls until the endpoint answers. Disposing the
                            // returned Process only releases the handle and does not end the
                            // started program.
                            using (var p = System.Diagnostics.Process.Start(exePath))
                            {
                                return true;
                            }
                        }
                        else return false;
                    }
                }
                finally
                {
                    // This runs on every path, including the early returns, so the Process objects
                    // from the lookup are released.
                    DisposeProcesses(processes);
                }
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Determines whether the renteBex.UI process running.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if the renteBex.UI process is start; otherwise, <c>false</c>.
        /// </returns>
        public bool IsStarted()
        {
            try
            {
                var processes = System.Diagnostics.Process.GetProcessesByName(ProcessName);
                try
                {
                    // Only checks for a process by name; whether the WCF endpoint answers is
                    // tested by IsClient or WaitWhileReady.
                    return processes.Length != 0;
                }
                finally
                {
                    DisposeProcesses(processes);
                }
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Exits the renteBex.UI application instance if it is running.
        /// </summary>
        /// <returns>
        /// <c>true</c> if application closed; otherwise, <c>false</c>.
        /// </returns>
        public bool Exit()
        {
            try
            {
                using (var renteBex = GetInterface())
                {
                    // True means the ExitApp call returned, not that the process has already
                    // ended. If nothing is listening, GetInterface throws and the result is false.
                    renteBex.ExitApp();
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }
        private static int GetPort()
        {
            // The port is the hardcoded base port number plus the session ID
            // of the current process. This ensures that each user's session
            // receives a unique port, preventing connection conflicts.
            int port = 14321;
            try
            {
                using (var currentProcess = Process.GetCurrentProcess())
                {
                    int id = currentProcess.SessionId;
                    // For example, session 0 gives 14321 and session 2 gives 14323; a UI process
                    // serving this session has to listen on that same number.
                    port += id;
                }
                return port;
            }
            catch
            {
                // If the session id cannot be read, the base port 14321 is used unchanged.
                return port;
            }
        }
        private static ServiceReference1.IiPaperWebServiceClient GetInterface()
        {
            // A new binding is built for every call. All four timeouts are 30 seconds, so a
            // stalled open, send or receive is abandoned after that long.
            NetTcpBinding binding = new NetTcpBinding();
            // No security mode and no client credentials; these settings have to match the
            // server's binding for the channel to open.
            binding.Security.Mode = SecurityMode.None;
            binding.Security.Transport.ClientCredentialType = TcpClientCredentialType.None;
            binding.Security.Transport.ProtectionLevel = System.Net.Security.ProtectionLevel.None;
            binding.OpenTimeout = TimeSpan.FromSeconds(30);
            binding.CloseTimeout = TimeSpan.FromSeconds(30);
            binding.SendTimeout = TimeSpan.FromSeconds(30);
            binding.ReceiveTimeout = TimeSpan.FromSeconds(30);
            binding.TransferMode = TransferMode.Buffered;
            binding.TransactionFlow = false;
            // The endpoint is the renteBexNET path on the local host at the session port from
            // GetPort.
            EndpointAddress address = new EndpointAddress(string.Format("net.tcp://localhost:{0}/renteBexNET", GetPort()));
            ServiceReference1.IiPaperWebServiceClient client = null;
            try
            {
                client = new ServiceReference1.IiPaperWebServiceClient(binding, address);
                // A round trip that opens the channel right away, so an unreachable server fails
                // here, inside the catch, instead of in the caller's using block.
                client.IsClient();
                return client;
            }
            catch (Exception e)
            {
                // The failed channel is aborted; the exception is rethrown with "throw e", which
                // resets its stack trace.
                if (client != null) client.Abort();
                throw e;
            }
        }
        public bool IsClient()
        {
            try
            {
                using (var renteBex = GetInterface())
                {
                    // Returns the server's own answer; false also covers an unreachable server.
                    return renteBex.IsClient();
                }
            }
            catch
            {
                return false;
            }
        }
        public bool ImportConfiguration(string configurationFilePath)
        {
            try
            {
                using (var renteBex = GetInterface())
                {
                    // The path string is sent unchanged; false covers both a refusal and a
                    // connection failure.
                    return renteBex.ImportSettings(configurationFilePath);
                }
            }
            catch
            {
                return false;
            }
        }
        public bool ExportConfiguration(string configurationFilePath)
        {
            try
            {
                using (var renteBex = GetInterface())
                {
                    // Same as ImportConfiguration: the path is forwarded as given, and every
                    // failure becomes false.
                    return renteBex.ExportSettings(configurationFilePath);
                }
            }
            catch
            {
                return false;
            }
        }
        public bool WaitWhileReady(int seconds = 10)
        {
            int c = 0;
            // The count is the number of connection attempts: seconds = 10 allows up to 10 tries,
            // and 0 or less returns false without trying.
            while (c++ < seconds)
            {
                try
                {
                    using (GetInterface())
                    {
                        // Opening the channel, including the probe call in GetInterface, is the
                        // readiness test; the channel is closed again right away.
                        return true;
                    }
                }
                catch
                {
                    // Waits one second between attempts; after the last failure it still sleeps
                    // once before returning false.
                    System.Threading.Thread.Sleep(1000);
                }
            }
            return false;
        }
        /// <summary>
        /// Set only by InitPath. It is true when a running renteBex.UI process supplied the path,
        /// or when the executable exists at the Program Files fallback.
        /// </summary>
        public bool IsInstalled { get; private set; }
        private void InitPath(bool server)
        {
            try
            {
                try
                {
                    var processes = System.Diagnostics.Process.GetProcessesByName(ProcessName);
                    try
                    {
                        if (processes != null && processes.Length != 0)
                        {
                            // MainModule can throw, for example when access to the process is
                            // denied. The inner catch then falls through to the folder lookup.
                            exePath = processes[0].MainModule.FileName;
                            IsInstalled = true;
                            // Returning here still runs the finally, so the process list is
                            // disposed.
                            return;
                        }
                    }
                    finally
                    {
                        DisposeProcesses(processes);
                    }
                }
                catch { }

                // if renteBex.UI is not running we use the installation directory
                // to find the program.
                var programFolder = "";
                if (Environment.Is64BitOperatingSystem)
                {
                    // On a 64-bit OS the 32-bit Program Files folder is used; on a 32-bit OS the
                    // normal one is used.
                    programFolder = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86);
                }
                else
                {
                    programFolder = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
                }
                if (!server) exePath = System.IO.Path.Combine(programFolder, "renteBex.NET", ExeName);
                else exePath = System.IO.Path.Combine(programFolder, "renteBexNET Server", ExeName);
                // Only the file's existence is checked; nothing is started or verified here.
                IsInstalled = System.IO.File.Exists(exePath);
            }
            catch
            {
                // Any failure leaves the instance not installed, so Start returns false and the
                // resolve handler returns null.
                exePath = "";
                IsInstalled = false;
            }
        }
        /// <summary>
        /// Enumstationeries. The enumeration of foreground stationeries.
        /// </summary>
        public string[] EnumStationeries()
        {
            try
            {
                using (var renteBex = GetInterface())
                {
                    return renteBex.EnumStationeries();
                }
            }
            catch
            {
                // On failure this returns an empty array, not null, so callers can enumerate
                // without a null check; it cannot be told apart from having no stationeries.
                return new string[] { };
            }
        }
        /// <summary>
        /// Selects the stationery.
        /// </summary>
        /// <param name="stationeryName">Name of the stationery.</param>
        public bool SelectStationery(string stationeryName)
        {
            try
            {
                using (var renteBex = GetInterface())
                {
                    // False covers both a name the server rejects and a connection failure.
                    return renteBex.SelectStationery(stationeryName);
                }
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Gets the selected stationery.
        /// </summary>
        public string GetSelectedStationery()
        {
            try
            {
                using (var renteBex = GetInterface())
                {
                    // An empty string on failure, the same as when nothing is selected.
                    return renteBex.GetSelectedStationery();
                }
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// Enumerates the actions.
        /// </summary>
        public string[] EnumActions()
        {
            try
            {
                using (var renteBex = GetInterface())
                {
                    // On failure this returns an empty array, not null.
                    return renteBex.EnumActions();
                }
            }
            catch
            {
                return new string[] { };
            }
        }
        /// <summary>
        /// Determines whether the action is enabled.
        /// </summary>
        /// <param name="name">The name.</param>
        public bool IsActionEnabled(string name)
        {
            try
            {
                using (var renteBex = GetInterface())
                {
                    // False on failure, the same as a disabled action.
                    return renteBex.IsActionEnabled(name);
                }
            }
            catch
            {
                return false;
            }
        }
        public void EnableAction(string name, bool enable)
        {
            try
            {
                using (var renteBex = GetInterface())
                {
                    // No result is reported and failures are ignored; read the state back with
                    // IsActionEnabled to confirm it.
                    renteBex.EnableAction(name, enable);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Determines whether the queue is enabled.
        /// </summary>
        public bool IsQueueEnabled()
        {
            try
            {
                using (var renteBex = GetInterface())
                {
                    return renteBex.IsQueueEnabled();
                }
            }
            catch
            {
                return false;
            }
        }
        public void EnableQueue(bool enable)
        {
            try
            {
                using (var renteBex = GetInterface())
                {
                    // Failures are ignored; IsQueueEnabled reads the resulting state.
                    renteBex.EnableQueue(enable);
                }
            }
            catch
            {
            }
        }
        public bool ShowFileQueue()
        {
            try
            {
                using (var renteBex = GetInterface())
                {
                    // Forwards to the server's ProcessQueue operation and returns its answer.
                    return renteBex.ProcessQueue();
                }
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Determines whether asking for options is enabled.
        /// </summary>
        public bool IsAskOptionsEnabled()
        {
            try
            {
                using (var renteBex = GetInterface())
                {
                    return renteBex.IsAskOptionsEnabled();
                }
            }
            catch
            {
                return false;
            }
        }
        public void EnableAskOptions(bool enable)
        {
            try
            {
                using (var renteBex = GetInterface())
                {
                    // Failures are ignored; IsAskOptionsEnabled reads the resulting state.
                    renteBex.EnableAskOptions(enable);
                }
            }
            catch
            {
            }
        }
        public bool SetActionPropertyString(string action, string name, string value)
        {
            try
            {
                using (var renteBex = GetInterface())
                {
                    // False covers an unknown action or property, a rejected value and a
                    // connection failure alike.
                    return renteBex.SetActionPropertyString(action, name, value);
                }
            }
            catch
            {
                return false;
            }
        }
        public bool SetActionPropertyBool(string action, string name, bool value)
        {
            try
            {
                using (var renteBex = GetInterface())
                {
                    return renteBex.SetActionPropertyBool(action, name, value);
                }
            }
            catch
            {
                return false;
            }
        }
        public bool SetActionPropertyInt32(string action, string name, int value)
        {
            try
            {
                using (var renteBex = GetInterface())
                {
                    return renteBex.SetActionPropertyInt32(action, name, value);
                }
            }
            catch
            {
                return false;
            }
        }
        public string GetActionPropertyString(string action, string name)
        {
            try
            {
                using (var renteBex = GetInterface())
                {
                    // Null on failure, unlike most string getters here, which return an empty
                    // string.
                    return renteBex.GetActionPropertyString(action, name);
                }
            }
            catch
            {
                return null;
            }
        }
        public bool GetActionPropertyBool(string action, string name)
        {
            try
            {
                using (var renteBex = GetInterface())
                {
                    // False on failure, the same as a stored false.
                    return renteBex.GetActionPropertyBool(action, name);
                }
            }
            catch
            {
                return false;
            }
        }
        public int GetActionPropertyInt32(string action, string name)
        {
            try
            {
                using (var renteBex = GetInterface())
                {
                    // 0 on failure, which looks the same as a stored 0.
                    return renteBex.GetActionPropertyInt32(action, name);
                }
            }
            catch
            {
                return 0;
            }
        }
        public bool IsDropZoneDisplayed()
        {
            try
            {
                using (var renteBex = GetInterface())
                {
                    return renteBex.IsDropZoneDisplayed();
                }
            }
            catch
            {
                return false;
            }
        }
        public void ShowDropZone(bool show)
        {
            try
            {
                using (var renteBex = GetInterface())
                {
                    // Failures are ignored; IsDropZoneDisplayed reads the resulting state.
                    renteBex.ShowDropZone(show);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Processes the file.
        /// </summary>
        /// <param name="pdfFile">The pdf file.</param>
        /// <param name="attachmentFile">The attachment file.</param>
        /// <param name="waitTimeoutSeconds">The wait timeout in seconds.
        /// If 0 it will not wait, else it will wait x seconds.
        /// </param>
        public bool ProcessFile(string pdfFile, string attachmentFile, int waitTimeoutSeconds = 0)
        {
            try
            {
                using (var renteBex = GetInterface())
                {
                    // The server answers with a job id for the handed-over file; 0 means it was
                    // not accepted, and nothing is waited for.
                    int id = renteBex.ProcessFile(pdfFile, attachmentFile);
                    if (id == 0) return false;
                    // The waiter joins the shared list only when this call does not wait. So the
                    // background thread raises ProcessingFinished for calls without a wait, while
                    // a waiting call gets no event and reads its own result.
                    Waiter waiter = new Waiter(id, pdfFile, this, waitTimeoutSeconds == 0);

                    // A negative timeout skips the loop. Because that waiter was not queued and
                    // never read a result, the call then returns false.
                    if (waitTimeoutSeconds > 0)
                    {
                        int millisecondsPerRound = 10;
                        // For example, 5 seconds gives 5 * 1000 / 10 = 500 rounds. A timeout above
                        // 2147483 seconds overflows to a negative count, so the loop is skipped
                        // and the call returns false.
                        int rounds = waitTimeoutSeconds * 1000 / millisecondsPerRound;
                        // After a break rounds is still 0 or more, so a negative value means the
                        // time ran out.
                        while (rounds-- > 0)
                        {
                            // While the UI process has not created the named event yet, Wait
                            // returns false without blocking, so such a round lasts only as long
                            // as DoEvents.
                            if (waiter.Wait(millisecondsPerRound))
                            {
                                break;
                            }
                            // Pumps the caller's message queue between rounds, so a UI thread
                            // stays responsive; handlers of the calling form can run during the
                            // wait.
                            System.Windows.Forms.Application.DoEvents();
                        }
                        // wait timeout
                        if (rounds < 0)
                        {
                            return false;
                        }
                    }
                    // Without a wait the file was handed over; after a wait the outcome read from
                    // the result file is returned.
                    return waitTimeoutSeconds == 0 || waiter.Successful;
                }
            }
            catch
            {
                return false;
            }
        }

        public int StartProcessFile(string pdfFile, string attachmentFile)
        {
            try
            {
                using (var renteBex = GetInterface())
                {
                    int id = renteBex.ProcessFile(pdfFile, attachmentFile);
                    if (id == 0) return 0;
                    // Always queued: the background thread raises ProcessingFinished once the UI
                    // signals. That event runs on the waiter thread, not on the caller's thread,
                    // so UI handlers have to marshal back.
                    Waiter waiter = new Waiter(id, pdfFile, this, /*addToList:*/true);
                    // The returned job id equals Id in the later event arguments; 0 means the file
                    // was not accepted or the server could not be reached.
                    return waiter.Id;
                }
            }
            catch
            {
                return 0;
            }

        }
        public string GetStationeryPath(string name)
        {
            try
            {
                using (var renteBex = GetInterface())
                {
                    // An empty string on failure.
                    return renteBex.GetStationeryPath(name);
                }
            }
            catch
            {
                return "";
            }
        }
        public bool LoadActionsFromXML(string xml)
        {
            try
            {
                using (var renteBex = GetInterface())
                {
                    // The string is sent unchanged; unlike AddActionProfile, it is not parsed or
                    // checked here first.
                    return renteBex.LoadActionsFromXML(xml);
                }
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Gets the action profiles.
        /// </summary>
        public string[] GetActionProfiles()
        {
            try
            {
                using (var renteBex = GetInterface())
                {
                    // On failure this returns an empty array, not null.
                    return renteBex.GetActionProfiles();
                }
            }
            catch
            {
                return new string[] { };
            }
        }
        public string GetCurrentActionProfile()
        {
            try
            {
                using (var renteBex = GetInterface())
                {
                    // An empty string on failure.
                    return renteBex.GetCurrentActionProfile();
                }
            }
            catch
            {
                return "";
            }
        }
        public void SetCurrentActionProfile(string actionProfile)
        {
            try
            {
                using (var renteBex = GetInterface())
                {
                    // Failures are ignored; GetCurrentActionProfile reads the resulting state.
                    renteBex.SetCurrentActionProfile(actionProfile);
                }
            }
            catch
            {

            }
        }
        public void ConfigureStationeryPlugin()
        {
            try
            {
                // The channel is opened only as a check that the server is reachable; the plugin
                // call below runs in this process, through assemblies loaded from the installation
                // directory.
                using (GetInterface())
                {
                    // Loaded from the installation directory, whatever the current directory is.
                    System.Reflection.Assembly assembly = System.Reflection.Assembly.LoadFrom(System.IO.Path.Combine(GetExeDirectory(), "renteBex.dll"));
                    // Reads the static Current property, then its SelectedStationery, then calls
                    // PluginConfigure on that, all by name; a missing member or a null step throws
                    // and is swallowed.
                    object o = assembly.GetType("renteBex.Core.Application").InvokeMember("Current", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static, null, null, null);
                    o = o.GetType().InvokeMember("SelectedStationery", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance, null, o, null);
                    o.GetType().InvokeMember("PluginConfigure", System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance, null, o, null);
                }
            }
            catch
            {
            }
        }
        public int GetStationeryRepeatLastPages(string name)
        {
            try
            {
                using (var renteBex = GetInterface())
                {
                    // -1 on failure, unlike the 0 that GetActionPropertyInt32 returns.
                    return renteBex.GetStationeryRepeatLastPages(name);
                }
            }
            catch
            {
                return -1;
            }
        }
        public string GetStationeryActionProfile(string stationeryName)
        {
            try
            {
                using (var renteBex = GetInterface())
                {
                    // An empty string on failure.
                    return renteBex.GetStationeryActionProfile(stationeryName);
                }
            }
            catch
            {
                return "";
            }
        }
        public bool SetStationeryActionProfile(string stationeryName, string actionProfileName)
        {
            try
            {
                using (var renteBex = GetInterface())
                {
                    // False covers a rejected name or profile and a connection failure.
                    return renteBex.SetStationeryActionProfile(stationeryName, actionProfileName);
                }
            }
            catch
            {
                return false;
            }
        }
        public void SetStationeryRepeatLastPages(string name, int value)
        {
            try
            {
                using (var renteBex = GetInterface())
                {
                    // Failures are ignored; GetStationeryRepeatLastPages reads the value back.
                    renteBex.SetStationeryRepeatLastPages(name, value);
                }
            }
            catch
            {
            }
        }
        public bool GetStationeryIsOverlay(string name)
        {
            try
            {
                using (var renteBex = GetInterface())
                {
                    // False on failure, the same as a stored false.
                    return renteBex.GetStationeryIsOverlay(name);
                }
            }
            catch
            {
                return false;
            }
        }
        public void SetStationeryIsOverlay(string name, bool value)
        {
            try
            {
                using (var renteBex = GetInterface())
                {
                    // Failures are ignored; GetStationeryIsOverlay reads the value back.
                    renteBex.SetStationeryIsOverlay(name, value);
                }
            }
            catch
            {
            }
        }
        public bool GetStationeryDoNotApplyDiffOrientation(string name)
        {
            try
            {
                using (var renteBex = GetInterface())
                {
                    // False on failure, the same as a stored false.
                    return renteBex.GetStationeryDoNotApplyDiffOrientation(name);
                }
            }
            catch
            {
                return false;
            }
        }
        public void SetStationeryDoNotApplyDiffOrientation(string name, bool value)
        {
            try
            {
                using (var renteBex = GetInterface())
                {
                    // Failures are ignored; GetStationeryDoNotApplyDiffOrientation reads the value
                    // back.
                    renteBex.SetStationeryDoNotApplyDiffOrientation(name, value);
                }
            }
            catch
            {
            }
        }
        public string GetStationerySkipPageRange(string name)
        {
            try
            {
                using (var renteBex = GetInterface())
                {
                    // An empty string on failure.
                    return renteBex.GetStationerySkipPageRange(name);
                }
            }
            catch
            {
                return "";
            }
        }
        public void SetStationerySkipPageRange(string name, string range)
        {
            try
            {
                using (var renteBex = GetInterface())
                {
                    // The range text is forwarded as given, and failures are ignored.
                    renteBex.SetStationerySkipPageRange(name, range);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Gets the action properties names.
        /// </summary>
        /// <param name="actionName">Name of the action.</param>
        public string[] GetActionPropertyNames(string actionName)
        {
            try
            {
                using (var renteBex = GetInterface())
                {
                    // On failure this returns an empty array, not null.
                    return renteBex.GetActionPropertyNames(actionName);
                }
            }
            catch
            {
                return new string[] { };
            }
        }
        /// <summary>
        /// Raised on the shared waiter thread, not the thread that started the job. Only handlers
        /// on the instance that created the waiter receive it, since each waiter keeps that
        /// instance.
        /// </summary>
        public event EventHandler<renteBexRemoteServerEventArgs> ProcessingFinished;
        internal void FireProcessingFinished(renteBexRemoteServerEventArgs e)
        {
            try
            {
                // Handlers run in subscription order; if one throws, the rest are skipped and the
                // exception is swallowed.
                if (ProcessingFinished != null) ProcessingFinished(this, e);
            }
            catch
            {
            }
        }
        public bool AddActionProfile(string name, string xmlContent)
        {
            try
            {
                // Null or empty content is refused before any connection is made.
                if (string.IsNullOrEmpty(xmlContent)) return false;
                bool valid = false;
                // A string shorter than 255 characters is first tried as a file path; an existing
                // file is loaded, and its XML text replaces the path.
                if (xmlContent.Length < 255)
                {
                    try
                    {
                        if (System.IO.File.Exists(xmlContent))
                        {
                            XmlDocument doc = new XmlDocument();
                            doc.Load(xmlContent);
                            // OuterXml is the whole document as text, so the server receives XML
                            // rather than a path.
                            xmlContent = doc.OuterXml;
                            valid = true;
                        }
                    }
                    catch
                    {
                    }
                }
                // Anything else is parsed as XML text: a longer string, a short one that names no
                // file, or a file whose XML failed to load. A parse error reaches the outer catch
                // and returns false.
                if (!valid)
                {
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(xmlContent);
                    valid = true;
                }
                if (!valid) return false;
                using (var renteBex = GetInterface())
                {
                    // Only the string is sent; the parsed document serves as a local
                    // well-formedness check.
                    return renteBex.AddActionProfile(name, xmlContent);
                }
            }
            catch
            {
                return false;
            }
        }
        public bool RemoveActionProfile(string name)
        {
            try
            {
                using (var renteBex = GetInterface())
                {
                    return renteBex.RemoveActionProfile(name);
                }
            }
            catch
            {
                return false;
            }
        }
        public bool LoadActionProfileFromXml(string name, string xmlContent)
        {
            try
            {
                // Uses the same file-or-XML check as AddActionProfile: a short existing path is
                // replaced by its XML text, anything else must parse as XML.
                if (string.IsNullOrEmpty(xmlContent)) return false;
                bool valid = false;
                if (xmlContent.Length < 255)
                {
                    try
                    {
                        if (System.IO.File.Exists(xmlContent))
                        {
                            XmlDocument doc = new XmlDocument();
                            doc.Load(xmlContent);
                            xmlContent = doc.OuterXml;
                            valid = true;
                        }
                    }
                    catch
                    {
                    }
                }
                if (!valid)
                {
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(xmlContent);
                    valid = true;
                }
                if (!valid) return false;
                using (var renteBex = GetInterface())
                {
                    // False covers both a refusal by the server and a connection failure.
                    return renteBex.LoadActionProfileFromXml(name, xmlContent);
                }
            }
            catch
            {
                return false;
            }
        }
        public string SaveActionProfileToXml(string name)
        {
            try
            {
                using (var renteBex = GetInterface())
                {
                    // An empty string on failure.
                    return renteBex.SaveActionProfileToXml(name);
                }
            }
            catch
            {
                return "";
            }
        }
        public int GetActionsCount()
        {
            try
            {
                using (var renteBex = GetInterface())
                {
                    // -1 on failure, so a loop over indexes 0 to count - 1 runs zero times.
                    return renteBex.GetActionsCount();
                }
            }
            catch
            {
                return -1;
            }
        }
        public string GetActionDisplayNameByIndex(int index)
        {
            try
            {
                using (var renteBex = GetInterface())
                {
                    // An empty string on failure, the same as an empty display name.
                    return renteBex.GetActionDisplayNameByIndex(index);
                }
            }
            catch
            {
                return "";
            }
        }
        public string GetActionNameByIndex(int index)
        {
            try
            {
                using (var renteBex = GetInterface())
                {
                    // An empty string on failure.
                    return renteBex.GetActionNameByIndex(index);
                }
            }
            catch
            {
                return "";
            }
        }
        public bool EnableActionByIndex(int index, bool enable)
        {
            try
            {
                using (var renteBex = GetInterface())
                {
                    // False covers an out-of-range index and a connection failure.
                    return renteBex.EnableActionByIndex(index, enable);
                }
            }
            catch
            {
                return false;
            }
        }
        public bool IsActionEnabledByIndex(int index)
        {
            try
            {
                using (var renteBex = GetInterface())
                {
                    // False on failure, the same as a disabled action.
                    return renteBex.IsActionEnabledByIndex(index);
                }
            }
            catch
            {
                return false;
            }
        }
        public string[] GetActionPropertyNamesByIndex(int index)
        {
            try
            {
                using (var renteBex = GetInterface())
                {
                    // On failure this returns an empty array, not null.
                    return renteBex.GetActionPropertyNamesByIndex(index);
                }
            }
            catch
            {
                return new string[] { };
            }
        }
        public string GetActionPropertyValueByIndex(int index, string propertyName)
        {
            try
            {
                using (var renteBex = GetInterface())
                {
                    // Null on failure, like GetActionPropertyString.
                    return renteBex.GetActionPropertyValueByIndex(index, propertyName);
                }
            }
            catch
            {
                return null;
            }
        }
        public bool SetActionPropertyValueByIndex(int index, string propertyName, string propertyValue)
        {
            try
            {
                using (var renteBex = GetInterface())
                {
                    // The value always travels as a string, whatever the property's type on the
                    // server.
                    return renteBex.SetActionPropertyValueByIndex(index, propertyName, propertyValue);
                }
            }
            catch
            {
                return false;
            }
        }
    }
}
