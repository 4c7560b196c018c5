/*
 * xUnit tests for Scanner and AccessEntry that run against real folders made under the temp path,
 * with Unix modes and owners set through Mono.Unix.Native syscalls. Each test instance gets its
 * own root folder and report file, and Dispose removes both. MakeFolder builds a tree,
 * ScanAndReport scans it and reads back the saved HTML, and the assertions look for fragments of
 * that text.
 */
using System;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using Mono.Unix.Native;
using Xunit;

namespace AccessScanner.Tests
{
    public class ScannerTests : IDisposable
    {
        /// <summary>
        /// The Guid keeps runs from sharing a folder; nothing creates it until MakeFolder, which is
        /// why Dispose checks that it exists.
        /// </summary>
        private String root = Path.Combine(Path.GetTempPath(), "AccessScannerTest-" + Guid.NewGuid());
        /// <summary>
        /// GetTempFileName creates an empty file at once, so the report path always exists and
        /// Dispose can delete it without a check.
        /// </summary>
        private String report = Path.GetTempFileName();

        public void Dispose()
        {
            // Recursive, since tests nest folders such as locked/inner.
            if (Directory.Exists(root))
                Directory.Delete(root, true);
            File.Delete(report);
        }

        // Makes root\name (or the root itself for null) with the given octal mode.
        private void MakeFolder(String name, String mode)
        {
            String path = (name == null) ? root : Path.Combine(root, name);
            Directory.CreateDirectory(path);
            // The mode string is read in base 8, so "755" becomes 493, that is rwxr-xr-x.
            Syscall.chmod(path, (FilePermissions)Convert.ToUInt32(mode, 8));
        }

        // Scans as ScanThread does, then saves as the form does.
        private String ScanAndReport(Scanner scanner, bool hideDirectories, bool hideAccounts)
        {
            scanner.Scan();
            scanner.SaveReport(report, hideDirectories, hideAccounts, true);
            return File.ReadAllText(report);
        }

        [Fact]
        public void BadFolderFailsAndLeavesAnEmptyReport()
        {
            // ThrowsAny also accepts subclasses of ArgumentException.
            Assert.ThrowsAny<ArgumentException>(() => new Scanner("", true).Scan());
            Scanner scanner = new Scanner(Path.Combine(root, "missing"), true);
            Assert.Throws<DirectoryNotFoundException>(() => scanner.Scan());

            // Saving after a failed scan is still expected to write a file, one that says the list
            // is empty.
            scanner.SaveReport(report, true, true, true);
            Assert.Contains("The list is empty", File.ReadAllText(report));
        }

        [Fact]
        public void ReportShowsMissingRulesAndOwnerChanges()
        {
            MakeFolder(null, "755");
            MakeFolder("locked", "700");
            // A rule missing in locked is reported there once, not again in each folder below it.
            MakeFolder("locked/inner", "700");
            MakeFolder("other", "755");
            // Owner uid 1 is what the owner assertion below expects as S-1-22-1-1.
            Syscall.chown(Path.Combine(root, "other"), 1, 1);

            String text = ScanAndReport(new Scanner(root, true), true, true);
            // Splitting on the fragment gives two pieces only when it occurs exactly once.
            Assert.Equal(2, text.Split(new String[] { "<li class='missed'>Everyone <i>+read</i></li>" }, StringSplitOptions.None).Length);
            Assert.Contains("<li class='missed'>CREATOR GROUP <i>+read</i></li>", text);
            // Carriage returns are stripped so the check holds under either line-ending style.
            Assert.Contains("<div class=\"owner\">\nS-1-22-1-1\n</div>", text.Replace("\r", ""));

            // With the constructor flag false, no owner SIDs are expected anywhere in the report.
            text = ScanAndReport(new Scanner(root, false), false, true);
            Assert.DoesNotContain("S-1-22-1-", text);
        }

        [Fact]
        public void RuleTypeShowsSignAndStrongestRight()
        {
            SecurityIdentifier everyone = new SecurityIdentifier("S-1-1-0");
            Assert.Equal("-changeperm,write", new AccessEntry(new FileSystemAccessRule(everyone, FileSystemRights.FullControl, AccessControlType.Deny)).Type);
            // Only the strongest right is named: Delete wins over ReadData.
            Assert.Equal("+del", new AccessEntry(new FileSystemAccessRule(everyone, FileSystemRights.Delete | FileSystemRights.ReadData, AccessControlType.Allow)).Type);
            // AppendData shares its value 4 with CreateDirectories, so it is shown under that
            // name.
            Assert.Equal("+createfolder", new AccessEntry(new FileSystemAccessRule(everyone, FileSystemRights.AppendData, AccessControlType.Allow)).Type);
        }

        [Fact]
        public void HideOptionsLeaveOutPlainFoldersAndSystemAccounts()
        {
            MakeFolder(null, "755");
            MakeFolder("plain", "755");
            // Children are listed only when one of them has effects.
            MakeFolder("locked", "700");
            Scanner scanner = new Scanner(root, true);

            String text = ScanAndReport(scanner, true, true);
            // A folder name followed by </span> marks a listed folder.
            Assert.DoesNotContain("plain</span>", text);
            Assert.DoesNotContain("CREATOR OWNER", text);

            text = ScanAndReport(scanner, false, false);
            Assert.Contains("plain</span>", text);
            Assert.Contains("CREATOR OWNER <i>+write</i>", text);
        }

        [Fact]
        public void SaveCopiesTheLastReport()
        {
            MakeFolder(null, "755");
            Scanner scanner = new Scanner(root, true);
            String copy = report + ".copy.html";
            // Before any report has been saved there is nothing to copy, so false is expected.
            Assert.False(scanner.ReSaveReport(copy));

            String text = ScanAndReport(scanner, true, true);
            try
            {
                Assert.True(scanner.ReSaveReport(copy));
                Assert.Equal(text, File.ReadAllText(copy));
                // A path that cannot be written, here a folder, is reported, not thrown.
                Assert.False(scanner.ReSaveReport(root));
                Assert.False(scanner.SaveReport(root, true, true, true));
            }
            finally
            {
                // The finally block removes the copy even when an assertion fails.
                File.Delete(copy);
            }
        }
    }
}
