/*
 * Handles the data-less shutdown payload by invoking the notifier delegate, then returns true so
 * the message is dropped.
 */
using Mirolor.Sipp.Api;
using Mirolor.Sipp.Api.Payloads;

namespace Mirolor.Sipp.Core.Handlers
{
    public class MirolorShutdownHandler : AbstractSippMessageHandler<MirolorShutdown>
    {
        public MirolorShutdownNotifier Notifier { get; set; }

        public MirolorShutdownHandler() { }

        public MirolorShutdownHandler(MirolorShutdownNotifier notifier)
        {
            Notifier = notifier;
        }

        protected override bool HandlePayload(SippMessage message, MirolorShutdown payload, ISippClientContext context)
        {
            // Notifier must be set, by constructor or property, before a message arrives.
            Notifier();
            return true;
        }
    }
}
