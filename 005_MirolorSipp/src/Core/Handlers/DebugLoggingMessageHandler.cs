/*
 * Logs every non-null message and its payload at debug level, and HandleMessage returns false
 * whether or not anything was logged.
 */
using Serilog;
using Mirolor.Sipp.Api;

namespace Mirolor.Sipp.Core.Handlers
{
    public class DebugLoggingMessageHandler : ISippMessageHandler
    {
        public bool AcceptMessage(SippMessage message) => message != null;

        public bool HandleMessage(SippMessage message, ISippClientContext context)
        {
            if (AcceptMessage(message))
            {
                Log.Debug("Processo messaggio: message={Message} payload={Payload}", message, message.Payload);
            }
            return false;
        }
    }

}
