// Stand-in for renteBex.dll's application object: the selected stationery's plug-in dialog names
// the stationery selected in renteBex.UI's settings file.
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace renteBex.Core
{
    public class Application
    {
        public static Application Current { get; } = new Application();

        public Stationery SelectedStationery
        {
            get
            {
                string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "renteBex.NET", "renteBex.xml");
                var doc = new XmlDocument();
                doc.Load(file);
                return new Stationery(doc.DocumentElement["stationeries"]?.GetAttribute("selected") ?? "");
            }
        }
    }

    public class Stationery
    {
        public Stationery(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public void PluginConfigure()
        {
            MessageBox.Show("Stationery: " + (Name == "" ? "(none)" : Name), "Stationery plug-in");
        }
    }
}
