using System;
using System.IO;
using Xunit;

namespace AccessScanner.Tests
{
    public class ScannerTests
    {
        [Fact]
        public void EmptyFolderNameFailsAndLeavesAnEmptyReport()
        {
            Scanner scanner = new Scanner("", true);
            Assert.ThrowsAny<ArgumentException>(() => scanner.Scan());

            String report = Path.GetTempFileName();
            try
            {
                scanner.SaveReport(report, true, true, true);
                Assert.Contains("The list is empty", File.ReadAllText(report));
            }
            finally
            {
                File.Delete(report);
            }
        }
    }
}
