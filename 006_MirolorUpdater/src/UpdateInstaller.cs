/*
 * Extracts every file entry of a zip package into an existing output folder. It overwrites files
 * that are already there and creates subfolders as needed. Both paths are validated first. Each
 * entry's target is checked to stay inside the output folder before it is written, and files
 * extracted before a failing entry stay on disk.
 */
using System;
using System.IO;
using System.IO.Compression;

namespace Mirolor.Updater {

	interface IUpdateInstaller {
		void DoUpdate( string installPackagePath, string outputPath );
	}

	internal class UpdateInstaller : IUpdateInstaller {
		public void DoUpdate( string installPackagePath, string outputPath ) {
			CheckInstallPackagePath(installPackagePath);
			CheckOutputPath(outputPath);

			// The trailing separator keeps the prefix test exact: with base C:\App\, a target
			// C:\AppOld\x.dll does not match.
			var basePath = Path.GetFullPath(outputPath);
			if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
				basePath += Path.DirectorySeparatorChar;

			using (ZipArchive archive = ZipFile.OpenRead(installPackagePath)) {
				foreach (var zipEntry in archive.Entries) {
					// Directory entries have an empty Name or end in "/". They are skipped, and
					// folders are created only from the paths of the files inside them.
					if (!string.IsNullOrEmpty(zipEntry.Name) && !zipEntry.FullName.EndsWith("/")) //Ignora le cartelle
					{
						var destinationFile = new FileInfo(Path.Combine(outputPath, zipEntry.FullName));

						// An entry such as ../x.exe resolves above the base folder and aborts the
						// whole update.
						if (!destinationFile.FullName.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
							throw new IOException("Il file del pacchetto si trova fuori dalla cartella di destinazione: " + zipEntry.FullName);

						if (!destinationFile.Directory.Exists) {
							destinationFile.Directory.Create();
						}

						zipEntry.ExtractToFile(destinationFile.FullName, overwrite: true);
					}
				}
			}
		}


		private void CheckOutputPath( string outputPath ) {
			if (string.IsNullOrWhiteSpace(outputPath))
				throw new ArgumentException("Path destinazione installazione non valido: " + outputPath, nameof(outputPath));

			if (!Directory.Exists(outputPath))
				throw new ArgumentException("Il path di destinazione non esiste: " + outputPath, nameof(outputPath));
		}

		/// <summary>
		/// The checks run in order: blank text, then existence, then zero length. Each failure
		/// throws an ArgumentException carrying the path.
		/// </summary>
		private void CheckInstallPackagePath( string installPackagePath ) {
			if (string.IsNullOrWhiteSpace(installPackagePath))
				throw new ArgumentException("Path pacchetto installazione non valido: " + installPackagePath, nameof(installPackagePath));

			if (!File.Exists(installPackagePath))
				throw new ArgumentException("Il pacchetto di installazione non esiste: " + installPackagePath, nameof(installPackagePath));

			if (new FileInfo(installPackagePath).Length == 0)
				throw new ArgumentException("Il pacchetto di installazione è vuoto: " + installPackagePath, nameof(installPackagePath));
		}
	}
}
