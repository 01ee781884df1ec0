/*
 * Covers small helpers: TempHelper folders and their cleanup, Backupper copies, path relations in
 * FileUtils, lock detection, epoch conversion, hour comparison and trailing numbers. Each test
 * works in its own folder from Wait.NewFolder, so tests don't touch each other's files.
 */
using System;
using System.IO;
using Mirolor.Utils;
using Xunit;

namespace Mirolor.Tests
{
    public class UtilsTests
    {
        [Fact]
        public void TempHelperGivesEachFileItsOwnFolderAndCleansExpiredOnes()
        {
            var root = Wait.NewFolder();
            var expired = Directory.CreateDirectory(Path.Combine(root, "20000101"));
            // Setting the last write 20 days back puts this folder past the 15 days given below,
            // while recent keeps the current time.
            expired.LastWriteTime = DateTime.Now.AddDays(-20);
            var recent = Directory.CreateDirectory(Path.Combine(root, "recent"));

            // The cleanup happens when the helper is built, so the asserts that follow need no
            // other call.
            var helper = new TempHelper(root, 15);
            Assert.False(expired.Exists && Directory.Exists(expired.FullName));
            Assert.True(Directory.Exists(recent.FullName));

            var first = helper.GetTempFilePath("atto.pdf");
            // Asking twice for the same name gives two folders with the same file name, so files
            // never overwrite each other.
            var second = helper.GetTempFilePath("atto.pdf");
            Assert.Equal("atto.pdf", Path.GetFileName(first));
            Assert.NotEqual(Path.GetDirectoryName(first), Path.GetDirectoryName(second));
            Assert.True(FileUtils.IsSubpathOf(first, root));
            // The slash becomes an underscore, so the name can't point into a subfolder.
            Assert.Equal("x_y.pdf", Path.GetFileName(helper.GetTempFilePath("x/y.pdf")));
            Assert.EndsWith(Path.Combine("", "fedra"), helper.GetTempFolder("fedra"));
        }

        [Fact]
        public void BackupperKeepsEveryCopy()
        {
            var work = Wait.NewFolder();
            var file = Path.Combine(work, "a.txt");
            File.WriteAllText(file, "uno");
            var backupper = new Backupper(Path.Combine(work, "backup"), 15);
            var first = backupper.BackupFile(file);
            File.WriteAllText(file, "due");
            // Each backup gets a path of its own, and the first copy still holds "uno" after the
            // second backup.
            var second = backupper.BackupFile(file);
            Assert.Equal("uno", File.ReadAllText(first));
            Assert.Equal("due", File.ReadAllText(second));
        }

        [Fact]
        public void SubFolderIsRelativeToTheRootWithEitherSeparator()
        {
            var root = Path.Combine(Path.GetTempPath(), "testi");
            // Backslashes in the input are accepted and the result uses the platform separator; a
            // file right in the root gives "", and a sibling whose name only starts with the
            // root's gives null.
            Assert.Equal(Path.Combine("P1", "2023"), FileUtils.GetSubFolder(root + "\\P1\\2023\\a.odt", root));
            Assert.Equal("", FileUtils.GetSubFolder(Path.Combine(root, "a.odt"), root));
            Assert.Null(FileUtils.GetSubFolder(Path.Combine(root + "2", "a.odt"), root));
            Assert.False(FileUtils.IsSubpathOf(root + "2", root));
            // A trailing separator doesn't change equality.
            Assert.True(FileUtils.IsEquals(root + Path.DirectorySeparatorChar, root));
        }

        [Fact]
        public void FileOpenedExclusivelyIsLockedAndAMissingOneIsNot()
        {
            var file = Path.Combine(Wait.NewFolder(), "a.docx");
            File.WriteAllText(file, "x");
            using (new FileStream(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            {
                // FileShare.None holds an exclusive handle, so the check sees a lock. After
                // disposal it doesn't, and a file that doesn't exist reports unlocked rather than
                // throwing.
                Assert.True(new FileInfo(file).IsFileLocked());
            }
            Assert.False(new FileInfo(file).IsFileLocked());
            Assert.False(new FileInfo(file + ".none").IsFileLocked());
        }

        [Fact]
        public void SgdLaunchTimeIsReadAsMilliseconds()
        {
            // 1557845934961 is read as milliseconds since the epoch, so its last three digits
            // become the 961 milliseconds.
            var launched = DateTimeUtils.FromUnixEpoch(1557845934961);
            Assert.Equal(new DateTime(2019, 5, 14, 14, 58, 54, 961, DateTimeKind.Utc), launched.ToUniversalTime());
            // 02:10 is after 2:00:00 and 01:59 is not, so only the time of day is compared.
            Assert.True(DateTimeUtils.AfterHour(new DateTime(2024, 1, 2, 2, 10, 0), 2, 0, 0));
            Assert.False(DateTimeUtils.AfterHour(new DateTime(2024, 1, 2, 1, 59, 0), 2, 0, 0));
            // The trailing digits "07" give 7.
            Assert.Equal(7, NumberUtils.GetTrailingInt("stud07"));
        }
    }
}
