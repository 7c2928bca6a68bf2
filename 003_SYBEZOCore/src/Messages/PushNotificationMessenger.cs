/*
 * Broadcasts push-notification events from one shared MEF-exported instance through
 * MessagingCenter. A badge count is sent with an int payload, while the force-refresh and
 * unregistered signals carry no payload. Subscribers must match this sender type, the key and the
 * argument shape; an int subscription does not receive the argument-less sends.
 */
using System.Composition;
using Xamarin.Forms;

namespace SYBEZO.Core.Messages
{
    [Export(typeof(IPushNotificationMessenger))]
    [Shared]
    public class PushNotificationMessenger : IPushNotificationMessenger
    {
        public const string BadgeMessage = "BadgeCount";
        public const string ForceRefreshInAllPackage = "ForceRefreshInAllPackage";
        public const string UnRegisteredMessage = "PushNotificationUnRegistered";

        public void Notify(int msgCount)
        {
            MessagingCenter.Send(this, BadgeMessage, msgCount);
        }

        public void NotifyForceRefresh()
        {
            MessagingCenter.Send(this, ForceRefreshInAllPackage);
        }

        public void NotifyUnRegistered()
        {
            MessagingCenter.Send(this, UnRegisteredMessage);
        }
    }
}
