// Example: hands a PDF and a configuration file to renteBex.UI through renteBex.Cmd.App and waits
// until it has processed the file. Usage: CmdExample.exe file.pdf [config.xml]
using System;
using renteBex.Cmd;

static class Program
{
    static int Main(string[] args)
    {
        var app = new App { PDFFilePath = args[0], ConfigFilePath = args.Length > 1 ? args[1] : "" };
        Console.WriteLine("renteBex.UI: " + (app.IsInstalled ? app.AppPath : "not installed"));
        try
        {
            app.Start();
            Console.WriteLine("Processed " + args[0]);
            return 0;
        }
        catch (ArgumentOutOfRangeException e)
        {
            Console.WriteLine("Not started, check " + e.ParamName);
            return 1;
        }
    }
}
