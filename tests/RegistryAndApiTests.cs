/*
 * Checks two settings readers. IsApiEnabled reads the settings file, including a lower-case false
 * and a deleted file. renteBexMethods must read back what WriteRegistry wrote, including a folder
 * path with a space, on a new instance.
 */
using System.IO;
using ixdeTor;
using renteBex.Interface;
using Xunit;

namespace renteBex.Tests
{
    public class RegistryAndApiTests
    {
        [Fact]
        public void IsApiEnabledReadsTheSettingsFile()
        {
            string file = TestEnvironment.SettingsFile;
            var server = new renteBexRemoteServer();
            File.WriteAllText(file, "<renteBex><general><client-api Value=\"True\" /></general></renteBex>");
            Assert.True(server.IsApiEnabled());
            // A lower-case false must count as disabled, and so must no file at all.
            File.WriteAllText(file, "<renteBex><general><client-api Value=\"false\" /></general></renteBex>");
            Assert.False(server.IsApiEnabled());
            File.Delete(file);
            Assert.False(server.IsApiEnabled());
        }

        [Fact]
        public void WrittenSettingsAreReadBack()
        {
            var methods = new renteBexMethods { EmbedSourceDoc = true, EmbedFolder = "/tmp/embed here", DeleteTempFiles = false, OlderThenDays = 7 };
            methods.WriteRegistry();
            var read = new renteBexMethods();
            Assert.True(read.EmbedSourceDoc);
            Assert.Equal("/tmp/embed here", read.EmbedFolder);
            Assert.False(read.DeleteTempFiles);
            Assert.Equal(7, read.OlderThenDays);
        }
    }
}
