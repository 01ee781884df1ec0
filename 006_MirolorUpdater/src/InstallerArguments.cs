/*
 * Holds the four update settings. Each one must contain non-whitespace text, and the properties
 * are set only by the constructor.
 */
using System;
using Mirolor.Updater.Properties;

namespace Mirolor.Updater {
	internal class InstallerArguments {

		public string ProgramName { get; private set; }
		public string InstallPackagePath { get; private set; }
		public string OutputPath { get; private set; }
		public string LaunchAfter { get; private set; }

		/// <summary>
		/// The checks run in parameter order, so when several values are bad the exception names
		/// the first one, such as programName before outputPath.
		/// </summary>
		public InstallerArguments( string programName, string installPackagePath, string outputPath, string launchAfter ) {
			if (string.IsNullOrWhiteSpace(programName))
				throw new ArgumentException(Resources.ErrProgramNameInvalid, nameof(programName));
			ProgramName = programName;

			if (string.IsNullOrWhiteSpace(installPackagePath))
				throw new ArgumentException(Resources.ErrInstallPackagePathInvalid, nameof(installPackagePath));
			InstallPackagePath = installPackagePath;

			if (string.IsNullOrWhiteSpace(outputPath))
				throw new ArgumentException(Resources.ErrOutputPathInvalid, nameof(outputPath));
			OutputPath = outputPath;

			if (string.IsNullOrWhiteSpace(launchAfter))
				throw new ArgumentException(Resources.ErrLaunchAfterInvalid, nameof(launchAfter));
			LaunchAfter = launchAfter;


		}

	}
}
