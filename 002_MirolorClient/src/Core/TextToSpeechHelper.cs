/*
 * Reads a file aloud. When no command is configured it uses the built-in TTSReader window;
 * otherwise it runs the configured command with the file path as its argument.
 */
using Mirolor.Client.Config;
using System.Diagnostics;
using Mirolor.Client.Ui;

namespace Mirolor.Client.Core
{
    sealed class TextToSpeechHelper
    {
        private readonly IClientConfiguration configuration;

        public TextToSpeechHelper(IClientConfiguration configuration)
            => this.configuration = configuration;

        public void TextToSpeech(string pathToRead, string originalName)
        {
            var command = configuration.TextToSpeechCommand;
            if (string.IsNullOrWhiteSpace(command))
            {
                TTSReader.ShowReader(pathToRead);
            }
            else
            {
                Serilog.Log.Debug("Avvio comando di lettura vocale {command}", command);
                // The path is quoted so that one with spaces stays a single argument.
                Process.Start(command, "\"" + pathToRead + "\"");
            }
        }
    }
}
