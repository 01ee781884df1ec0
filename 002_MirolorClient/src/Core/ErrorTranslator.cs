using System;
using System.Collections.Generic;
using Mirolor.Client.Properties;

namespace Mirolor.Client.Core
{
    /// <summary>
    /// Replaces the framework's own messages that the user may see with the client's texts; any
    /// other message is shown as it is.
    /// </summary>
    class ErrorTranslator : IErrorTranslator
    {
        private static readonly IDictionary<string, Func<string>> Translations = new Dictionary<string, Func<string>>
        {
            { new OperationCanceledException().Message, () => Resources.ErrOperationCancelledByUser },
        };

        public string TranslateErrorMessage(string originalMessage) =>
            originalMessage != null && Translations.TryGetValue(originalMessage, out var translation) ? translation() : originalMessage;
    }
}
