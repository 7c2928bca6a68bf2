/*
 * Reports a message count, a forced refresh or an unregistration.
 */
namespace SYBEZO.Core.Messages
{
    public interface IPushNotificationMessenger
    {
        void Notify(int msgCount);
        void NotifyForceRefresh();
        void NotifyUnRegistered();
    }
}
