/*
 * Receives notifications as a title and a message, with one method for each kind: success,
 * information, generic, warning and error.
 */
namespace Mirolor.Common.Core.Sipp
{
    public interface INotificationDispatcher
    {
        void OnSuccessNotification(string title, string message);
        void OnInformationNotification(string title, string message);
        void OnGenericNotification(string title, string message);
        void OnWarningNotification(string title, string message);
        void OnErrorNotification(string title, string message);
    }
}
