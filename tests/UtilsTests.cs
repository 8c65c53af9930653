/*
 * Tests Utils' file-name checks, clash detection, unique-name generation and character replacement
 * against fixed inputs and expected results.
 */
using System.IO;
using ixdeTor;
using Xunit;

namespace renteBex.Tests
{
    public class UtilsTests
    {
        [Fact]
        public void FileNameChecks()
        {
            Assert.True(Utils.IsValidFileName("report.pdf"));
            Assert.False(Utils.IsValidFileName("a/b.pdf"));
            // Expects rejection when only the base name matches a listed path, despite different
            // case and extension; a null list is expected to pass.
            Assert.False(Utils.CheckName("REPORT.docx", new[] { "/x/report.pdf" }));
            Assert.True(Utils.CheckName("report.pdf", null));
        }

        [Fact]
        public void GetUniqueFilenameSkipsTakenNumbers()
        {
            string dir = TestEnvironment.NewFolder();
            File.WriteAllText(Path.Combine(dir, "report.pdf"), "");
            File.WriteAllText(Path.Combine(dir, "report (1).pdf"), "");
            // With report.pdf and report (1).pdf present, the expected name is report (2).pdf.
            Assert.Equal(Path.Combine(dir, "report (2).pdf"), Utils.GetUniqueFilename(Path.Combine(dir, "report.pdf"), dir));
            Assert.Equal(Path.Combine(dir, "other.pdf"), Utils.GetUniqueFilename(Path.Combine(dir, "other.pdf"), dir));
        }

        [Fact]
        public void ReplaceInvalidCharsKeepsFolderSeparators()
        {
            Assert.Equal("re_port", Utils.ReplaceInvalidChars("re\0port", false));
            // With the flag true, the slash is expected as a backslash and the null character as
            // an underscore.
            Assert.Equal("a\\b_c", Utils.ReplaceInvalidChars("a/b\0c", true));
        }
    }
}
