/*
 * Finds an installed renteBex.UI.exe and launches it to process one PDF, optionally with a config
 * file. The constructor fills AppPath from the default install folder. Callers may override
 * AppPath, set the file paths and flags, then call Start. Start checks every path before building
 * the command line. With Wait set, Start blocks until the child exits, and in every outcome it
 * disposes and clears the process handle before returning.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace renteBex.Cmd
{
  public class App
  {
    private Process process;
    /// <summary>
    /// True for a 64-bit process (8-byte pointers), or for a 32-bit process where
    /// PROCESSOR_ARCHITEW6432 is set, which Windows does under WOW64.
    /// </summary>
    private static bool IsX64()
    {
      if (8 == IntPtr.Size
          || (!String.IsNullOrEmpty(Environment.GetEnvironmentVariable("PROCESSOR_ARCHITEW6432"))))
      {
        return true;
      }
      return false;
    }

    public string AppPath { get; set; }

    public string ConfigFilePath { get; set; }

    public string PDFFilePath { get; set; }

    public bool ConfigFileReadOnly { get; set; }

    public bool Wait { get; set; }

    public bool IsInstalled
    {
      get
      {
        try
        {
          if (String.IsNullOrEmpty(AppPath))
          {
            return false;
          }
          // The file name must match renteBex.UI.exe, ignoring case; any other executable counts
          // as not installed.
          if (Path.GetFileName(AppPath).ToLower() != "renteBex.UI.exe".ToLower())
          {
            return false;
          }

          return File.Exists(AppPath);
        }
        catch
        {
          return false;
        }
      }
    }

    private void InitAppPath()
    {
      try
      {
        AppPath="";
        // Init for x64 bit OS
        if (IsX64())
        {
          // On a 64-bit OS the 32-bit Program Files folder is searched.
          AppPath = Environment.ExpandEnvironmentVariables("%programfiles(x86)%");
        }
        // Init for x32 bit OS
        else
        {
          AppPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
        }
        // Append to AppPath to get default program installation folder
        AppPath = Path.Combine(AppPath, "renteBex.NET");
        AppPath = Path.Combine(AppPath, "renteBex.UI.exe");
        // If nothing is at the default location, AppPath stays empty, so IsInstalled is false
        // until a caller sets AppPath.
        if (!File.Exists(AppPath))
        {
          AppPath = "";
        }
      }
      catch
      {
        AppPath = "";
      }
    }

    public App()
    {
      InitAppPath();
      ConfigFilePath = "";
      PDFFilePath = "";
      Wait = true;
      ConfigFileReadOnly = true;
    }

    public void Start()
    {
      if (!IsInstalled)
      {
        throw new System.ArgumentOutOfRangeException("AppPath");
      }
      // An empty ConfigFilePath means no config argument, but a nonempty one must name an existing
      // file. The PDF path is always required.
      if (!string.IsNullOrEmpty(ConfigFilePath) && !File.Exists(ConfigFilePath))
      {
        throw new System.ArgumentOutOfRangeException("ConfigFilePath");
      }

      if (string.IsNullOrEmpty(PDFFilePath) || !File.Exists(PDFFilePath))
      {
        throw new System.ArgumentOutOfRangeException("PDFFilePath");
      }
      if(process != null && !process.HasExited)
      {
        throw new System.InvalidOperationException("Already started");
      }
      try
      {
        if(process != null)
        {
          process.Dispose();
        }
      }
      catch
      { }
      
      process = new Process();
      try
      {
        // Start process
        process.StartInfo = new ProcessStartInfo(AppPath);
        // For example, C:\a.pdf with config C:\c.ini and ConfigFileReadOnly gives
        // /processfile="C:\a.pdf" /configfile="C:\c.ini" /configreadonly=1. The read-only flag is
        // added only when a config path is given.
        process.StartInfo.Arguments = "/processfile=\"" + PDFFilePath + "\"";
        if (!string.IsNullOrEmpty(ConfigFilePath))
        {
          process.StartInfo.Arguments += " /configfile=\"" + ConfigFilePath + "\"";
          if(ConfigFileReadOnly)
          {
            process.StartInfo.Arguments += " /configreadonly=1";
          }
        }

        if(!process.Start())
        {
          throw new System.InvalidOperationException();
        }

        if(Wait)
        {
          // Each loop waits up to 100 ms and then sleeps 100 ms, until the child exits.
          while (! process.WaitForExit(100))
          {
            Thread.Sleep(100);
          }
          
          process.Dispose();
          process = null;
        }
        else
        {
          // Without Wait, only the handle is released here, and the launched program keeps
          // running.
          process.Dispose();
          process = null;
        }

      }
      catch
      {
        // The handle is cleared, so Start can be called again, and the failure goes to the caller.
        process.Dispose();
        process = null;
        throw;
      }
    }
  }
}
