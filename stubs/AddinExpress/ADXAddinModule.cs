// Stand-in for Add-in Express's ADXAddinModule: a host connects it through IDTExtensibility2, and
// registration records it under the Office applications' Addins keys.
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Extensibility;
using Microsoft.Win32;

namespace AddinExpress.MSO
{
    public delegate void ADXEvents_EventHandler(object sender, EventArgs e);

    [Flags]
    public enum ADXOfficeHostApp
    {
        ohaExcel = 1,
        ohaWord = 2
    }

    public class ADXAddinModule : Component, IDTExtensibility2
    {
        public static ADXAddinModule CurrentInstance { get; private set; }
        public object HostApplication { get; private set; }
        public bool HandleShortcuts { get; set; }
        public bool RegisterForAllUsers { get; set; }
        public ADXOfficeHostApp SupportedApps { get; set; }
        public event ADXEvents_EventHandler AddinInitialize;
        public event ADXEvents_EventHandler AddinStartupComplete;

        public virtual IContainer GetContainer()
        {
            return null;
        }

        public virtual void UninstallControls()
        {
        }

        /// <summary>
        /// The Addins key of each supported application, for example
        /// Software\Microsoft\Office\Word\Addins\My.AddinModule.
        /// </summary>
        private static string[] AddinKeys(Type t, ADXOfficeHostApp apps)
        {
            var progId = (ProgIdAttribute)Attribute.GetCustomAttribute(t, typeof(ProgIdAttribute));
            string name = progId != null ? progId.Value : t.FullName;
            var keys = new System.Collections.Generic.List<string>();
            foreach (ADXOfficeHostApp app in Enum.GetValues(typeof(ADXOfficeHostApp)))
            {
                if ((apps & app) != 0)
                    keys.Add(@"Software\Microsoft\Office\" + app.ToString().Substring(3) + @"\Addins\" + name);
            }
            return keys.ToArray();
        }

        protected static void ADXRegister(Type t)
        {
            using (var module = (ADXAddinModule)Activator.CreateInstance(t))
            {
                foreach (string keyName in AddinKeys(t, module.SupportedApps))
                {
                    // Keys always go under HKEY_CURRENT_USER, whatever RegisterForAllUsers says;
                    // the real module registers an all-users add-in under HKEY_LOCAL_MACHINE.
                    using (RegistryKey key = Registry.CurrentUser.CreateSubKey(keyName))
                    {
                        key.SetValue("LoadBehavior", 3, RegistryValueKind.DWord);
                        key.SetValue("FriendlyName", t.Name);
                        key.SetValue("Assembly", t.Assembly.Location);
                        key.SetValue("Type", t.FullName);
                    }
                }
            }
        }

        protected static void ADXUnregister(Type t)
        {
            foreach (string keyName in AddinKeys(t, ADXOfficeHostApp.ohaExcel | ADXOfficeHostApp.ohaWord))
                Registry.CurrentUser.DeleteSubKeyTree(keyName, false);
        }

        public void OnConnection(object Application, ext_ConnectMode ConnectMode, object AddInInst, ref Array custom)
        {
            HostApplication = Application;
            CurrentInstance = this;
            AddinInitialize?.Invoke(this, EventArgs.Empty);
        }

        public void OnStartupComplete(ref Array custom)
        {
            AddinStartupComplete?.Invoke(this, EventArgs.Empty);
        }

        public void OnAddInsUpdate(ref Array custom)
        {
        }

        public void OnBeginShutdown(ref Array custom)
        {
        }

        public void OnDisconnection(ext_DisconnectMode RemoveMode, ref Array custom)
        {
            if (CurrentInstance == this)
                CurrentInstance = null;
            HostApplication = null;
            Dispose();
        }
    }
}
