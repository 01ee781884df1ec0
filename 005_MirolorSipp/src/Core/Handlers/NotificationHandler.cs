/*
 * Sends a Notification payload to the matching method of the optional NotificationDispatcher,
 * chosen by its severity flags. It returns true even when no dispatcher is set.
 */
using Mirolor.Common.Core.Sipp;
using Mirolor.Sipp.Api;
using Mirolor.Sipp.Api.Payloads;

namespace Mirolor.Sipp.Core.Handlers
{
    public class NotificationHandler : AbstractSippMessageHandler<Notification>
    {
        public INotificationDispatcher NotificationDispatcher { get; set; }

        protected override bool HandlePayload(SippMessage message, Notification payload, ISippClientContext context)
        {
            // Flags are tested in the order success, information, warning, error, and the first
            // true flag wins. A payload with both IsWarning and IsError set goes to
            // OnWarningNotification, and one with no flag set goes to the generic call.
            if (payload.IsSuccess)
            {
                NotificationDispatcher?.OnSuccessNotification(payload.Title, payload.Message);
            }
            else if (payload.IsInformation)
            {
                NotificationDispatcher?.OnInformationNotification(payload.Title, payload.Message);
            }
            else if (payload.IsWarning)
            {
                NotificationDispatcher?.OnWarningNotification(payload.Title, payload.Message);
            }
            else if (payload.IsError)
            {
                NotificationDispatcher?.OnErrorNotification(payload.Title, payload.Message);
            }
            else
            {
                NotificationDispatcher?.OnGenericNotification(payload.Title, payload.Message);
            }

            return true;
        }
    }
}
