// Stand-in for the Office host: registers an add-in assembly as regasm would, and plays Word or
// Excel for one document, loading the add-ins registered for that application.
//   Office.exe /regserver ixdeTor.dll | /unregserver ixdeTor.dll | word [file] | excel [file]
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Extensibility;
using Microsoft.Win32;

namespace Office
{
    public static class Program
    {
        /// <summary>
        /// Calls the [ComRegisterFunction] (or [ComUnregisterFunction]) methods of the assembly's
        /// types with the type, as regasm does.
        /// </summary>
        public static void Register(string assemblyFile, bool register)
        {
            Type attribute = register ? typeof(ComRegisterFunctionAttribute) : typeof(ComUnregisterFunctionAttribute);
            // Unlike regasm, no COM class entries are written; only the register or unregister
            // functions run.
            foreach (Type type in Assembly.LoadFrom(assemblyFile).GetExportedTypes())
                foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.Static))
                    if (method.IsDefined(attribute, false))
                        method.Invoke(null, new object[] { type });
        }

        /// <summary>
        /// Creates each add-in registered for the application (Word or Excel) from its recorded
        /// assembly and type, and connects it.
        /// </summary>
        public static List<IDTExtensibility2> Connect(string application, object host)
        {
            var addins = new List<IDTExtensibility2>();
            // Only HKEY_CURRENT_USER is read; Office also loads add-ins registered under
            // HKEY_LOCAL_MACHINE.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Office\" + application + @"\Addins"))
            {
                if (key == null) return addins;
                foreach (string name in key.GetSubKeyNames())
                {
                    using (RegistryKey addin = key.OpenSubKey(name))
                    {
                        if (Convert.ToInt32(addin.GetValue("LoadBehavior", 0)) != 3) continue;
                        // The add-in is created straight from the Assembly and Type values; Office
                        // instead creates it through COM, using the key's name as a ProgID.
                        Type type = Assembly.LoadFrom((string)addin.GetValue("Assembly")).GetType((string)addin.GetValue("Type"), true);
                        var instance = (IDTExtensibility2)Activator.CreateInstance(type);
                        Array custom = new object[0];
                        instance.OnConnection(host, ext_ConnectMode.ext_cm_Startup, instance, ref custom);
                        addins.Add(instance);
                    }
                }
            }
            foreach (IDTExtensibility2 addin in addins)
            {
                Array custom = new object[0];
                addin.OnStartupComplete(ref custom);
            }
            return addins;
        }

        public static void Disconnect(List<IDTExtensibility2> addins)
        {
            foreach (IDTExtensibility2 addin in addins)
            {
                Array custom = new object[0];
                addin.OnBeginShutdown(ref custom);
                addin.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
            }
        }

        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length == 2 && (args[0] == "/regserver" || args[0] == "/unregserver"))
            {
                Register(Path.GetFullPath(args[1]), args[0] == "/regserver");
                return 0;
            }
            string file = args.Length > 1 ? args[1] : null;
            object host;
            OfficeDocument document;
            string application;
            if (args.Length > 0 && args[0] == "word")
            {
                var word = new WordApplication(file);
                host = Interop.Implement("Microsoft.Office.Interop.Word._Application", word);
                document = word.Document;
                application = "Word";
            }
            else if (args.Length > 0 && args[0] == "excel")
            {
                var excel = new ExcelApplication(file);
                host = Interop.Implement("Microsoft.Office.Interop.Excel._Application", excel);
                document = excel.Document;
                application = "Excel";
            }
            else
            {
                Console.Error.WriteLine("Usage: Office.exe /regserver|/unregserver add-in.dll | word|excel [file]");
                return 1;
            }
            Application.EnableVisualStyles();
            List<IDTExtensibility2> addins = Connect(application, host);
            Application.Run(new RibbonWindow(application, document, addins));
            Disconnect(addins);
            return 0;
        }
    }
}
