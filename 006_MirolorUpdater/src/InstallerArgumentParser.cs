/*
 * Turns the updater's command-line tokens into an InstallerArguments object. BuildDictionary reads
 * the tokens as name/value pairs. It keeps each pair whose name starts with the prefix, keyed by
 * the upper-cased name with the prefix removed. ParseArguments then looks up the four known names
 * and passes null for any that is absent, which the InstallerArguments constructor rejects.
 */
using System;
using System.Collections.Generic;

namespace Mirolor.Updater {
	internal interface IInstallerArgumentsParser {
		InstallerArguments ParseArguments( string[] args );
	}

	internal class InstallerArgumentParser : IInstallerArgumentsParser {

		private const string ArgumentPrefix = "--";
		private const string ProgramNameArgument = "PROGRAM-NAME";
		private const string InstallPackagePathArgument = "INSTALL-PACKAGE-PATH";
		private const string OutputPathArgument = "OUTPUT-PATH";
		private const string LaunchAfterArgument = "LAUNCH-AFTER";

		public InstallerArguments ParseArguments( string[] args ) {
			if (args == null)
				throw new ArgumentNullException(Properties.Resources.ErrArgumentsInvalid);

			var arguments = BuildDictionary(args);

			return new InstallerArguments(
				programName: GetArgument(arguments, ProgramNameArgument),
				installPackagePath: GetArgument(arguments, InstallPackagePathArgument),
				outputPath: GetArgument(arguments, OutputPathArgument),
				launchAfter: GetArgument(arguments, LaunchAfterArgument)
				);
		}

		/// <summary>
		/// Returns null rather than throwing for a missing name, so that InstallerArguments reports
		/// which value is invalid.
		/// </summary>
		private string GetArgument( IDictionary<string, string> arguments, string argumentName ) {
			if (arguments.ContainsKey(argumentName)) {
				return arguments[argumentName];
			}
			return null;
		}

		private IDictionary<string, string> BuildDictionary( string[] args ) {
			// Eight tokens means four name/value pairs, for example --program-name X
			// --install-package-path P --output-path O --launch-after L.
			if (args.Length != 8) {
				throw new ArgumentException(Properties.Resources.ErrArgumentsInvalid);
			}

			var arguments = new Dictionary<string, string>();

			for (int i = 0; i < args.Length; i++) {
				var argument = args[i];
				// The index moves twice per pass, so args[i] is always a name and the following
				// token is its value.
				var argumentValue = args[++i];

				if (argument?.StartsWith(ArgumentPrefix, StringComparison.InvariantCultureIgnoreCase) ?? false) {
					// Replace removes every "--" in the name, not only the leading one. A repeated
					// name overwrites the earlier value, and unknown names are stored but never
					// read.
					var parsedArgument = argument.ToUpperInvariant().Replace(ArgumentPrefix, string.Empty);
					arguments[parsedArgument] = argumentValue;
				}
			}

			return arguments;
		}

	}
}
