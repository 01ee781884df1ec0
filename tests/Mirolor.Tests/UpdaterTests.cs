/*
 * Checks that the installer refuses bad input. A zip entry whose path climbs out of the output
 * folder throws IOException before writing, and an absent or zero-byte package or an absent output
 * folder throws ArgumentException. The argument parser rejects null, incomplete and blank
 * arguments. Zip builds packages from name and text pairs and is also used by the update test.
 */
using System;
using System.IO;
using System.IO.Compression;
using Mirolor.Updater;
using Xunit;

namespace Mirolor.Tests
{
    public class UpdaterTests
    {
        internal static string Zip(string folder, params (string name, string text)[] entries)
        {
            // The name is fixed, and Create mode opens the file as new, so a second call in the
            // same folder throws.
            var path = Path.Combine(folder, "package.zip");
            using (var zip = ZipFile.Open(path, ZipArchiveMode.Create))
            {
                foreach (var (name, text) in entries)
                {
                    // Disposing the writer closes the entry stream before the next entry is
                    // created, as a zip being created allows only one open entry at a time.
                    using (var writer = new StreamWriter(zip.CreateEntry(name).Open())) writer.Write(text);
                }
            }
            return path;
        }

        [Fact]
        public void PackageEntryThatEscapesTheOutputFolderIsRefused()
        {
            var work = Wait.NewFolder();
            var output = Directory.CreateDirectory(Path.Combine(work, "out")).FullName;
            var package = Zip(work, ("../evil.txt", "x"));
            Assert.Throws<IOException>(() => new UpdateInstaller().DoUpdate(package, output));
            // The throw alone isn't enough: the entry must also not have been written to the
            // parent folder.
            Assert.False(File.Exists(Path.Combine(work, "evil.txt")));
        }

        [Fact]
        public void InstallerRefusesMissingPackageOrOutputFolder()
        {
            var work = Wait.NewFolder();
            var empty = Path.Combine(work, "empty.zip");
            File.WriteAllBytes(empty, new byte[0]);
            Assert.Throws<ArgumentException>(() => new UpdateInstaller().DoUpdate(Path.Combine(work, "none.zip"), work));
            Assert.Throws<ArgumentException>(() => new UpdateInstaller().DoUpdate(empty, work));
            // The package here is valid, so the ArgumentException comes from the output folder
            // that doesn't exist.
            Assert.Throws<ArgumentException>(() => new UpdateInstaller().DoUpdate(Zip(work, ("a", "b")), Path.Combine(work, "none")));
        }

        [Fact]
        public void ArgumentsMissingOrBlankAreRejected()
        {
            var parser = new InstallerArgumentParser();
            Assert.Throws<ArgumentNullException>(() => parser.ParseArguments(null));
            Assert.Throws<ArgumentException>(() => parser.ParseArguments(new[] { "--program-name", "x" }));
            var e = Assert.Throws<ArgumentException>(() => parser.ParseArguments(new[]
            {
                "--program-name", "x", "--output-path", " ", "--launch-after", "y", "--install-package-path", "z",
            }));
            // ParamName shows that a whitespace-only output path is refused as blank and reported
            // by name.
            Assert.Equal("outputPath", e.ParamName);
        }
    }
}
