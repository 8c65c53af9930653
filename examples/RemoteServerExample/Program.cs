// Example: drives renteBex.UI through renteBexRemoteServer as an outside program would, then shows
// the processed PDF in a PreviewControl. Usage: RemoteServerExample.exe file.pdf [stationery]
using System;
using System.Windows.Forms;
using renteBex.Interface;

static class Program
{
    /// <summary>
    /// Windows Forms expects a single-threaded apartment for the form and preview control shown at
    /// the end.
    /// </summary>
    [STAThread]
    static int Main(string[] args)
    {
        var server = new renteBexRemoteServer();
        Console.WriteLine("Installed: " + server.IsInstalled + ", API enabled: " + server.IsApiEnabled());
        // WaitWhileReady runs only when Start returns true; if either returns false the program
        // ends with exit code 1 before any query.
        if (!server.Start() || !server.WaitWhileReady(10))
        {
            Console.WriteLine("renteBex.UI is not ready.");
            return 1;
        }
        Console.WriteLine("Stationeries: " + string.Join(", ", server.EnumStationeries()));
        Console.WriteLine("Action profiles: " + string.Join(", ", server.GetActionProfiles()) + " (current: " + server.GetCurrentActionProfile() + ")");
        foreach (string action in server.EnumActions())
            Console.WriteLine("Action " + action + ": " + (server.IsActionEnabled(action) ? "enabled" : "disabled"));
        if (args.Length > 1)
            Console.WriteLine("Select " + args[1] + ": " + server.SelectStationery(args[1]) + ", selected: " + server.GetSelectedStationery());
        // Without a file argument the program stops after listing, so args[0] is read only below
        // this check.
        if (args.Length == 0) return 0;
        Console.WriteLine("ProcessFile: " + server.ProcessFile(args[0], ""));

        var form = new Form { Text = "Preview", Width = 600, Height = 400 };
        var preview = new PreviewControl { Dock = DockStyle.Fill };
        form.Controls.Add(preview);
        // The document is opened on Shown, once the form is first displayed, not before
        // Application.Run.
        form.Shown += (s, e) => Console.WriteLine("Preview opened: " + preview.OpenDocument(args[0]));
        form.FormClosing += (s, e) => Console.WriteLine("Preview closed: " + preview.CloseDocument());
        // This Windows Forms timer ticks on the UI thread; after 3000 ms it closes the form, which
        // raises FormClosing to close the document and lets Application.Run return.
        var timer = new Timer { Interval = 3000 };
        timer.Tick += (s, e) => form.Close();
        timer.Start();
        Application.Run(form);
        return 0;
    }
}
