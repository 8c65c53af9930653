/*
 * Checks that App.Start checks its three paths in a fixed order. It throws
 * ArgumentOutOfRangeException whose ParamName names the first path that fails. It also throws when
 * the program file exists but cannot be run.
 */
using System;
using System.IO;
using renteBex.Cmd;
using Xunit;

namespace renteBex.Tests
{
    public class AppTests
    {
        [Fact]
        public void StartChecksEachPathInTurn()
        {
            // An empty AppPath is rejected before any other path is looked at.
            var app = new App { AppPath = "" };
            Assert.Equal("AppPath", Assert.Throws<ArgumentOutOfRangeException>(() => app.Start()).ParamName);

            string dir = TestEnvironment.NewFolder();
            app.AppPath = Path.Combine(dir, "renteBex.UI.exe");
            File.WriteAllText(app.AppPath, "");
            app.ConfigFilePath = Path.Combine(dir, "missing.xml");
            // AppPath is now an existing empty file, so a config path that does not exist is the
            // next check to fail.
            Assert.Equal("ConfigFilePath", Assert.Throws<ArgumentOutOfRangeException>(() => app.Start()).ParamName);

            // An empty ConfigFilePath passes its check, which moves the failure on to the PDF
            // path.
            app.ConfigFilePath = "";
            app.PDFFilePath = Path.Combine(dir, "missing.pdf");
            Assert.Equal("PDFFilePath", Assert.Throws<ArgumentOutOfRangeException>(() => app.Start()).ParamName);

            // renteBex.UI.exe is there but cannot be started: the caller must not be told it ran.
            app.PDFFilePath = Settings.NewPdf();
            Assert.ThrowsAny<Exception>(() => app.Start());
        }
    }
}
