// Stand-in for Xamarin.Firebase.Messaging: the messaging service base the app derives from (the
// device stand-in creates it and delivers tokens and messages) and RemoteMessage.
using System.Collections.Generic;

namespace Firebase.Messaging
{
    public class FirebaseMessagingService : Android.App.Service
    {
        public FirebaseMessagingService()
        {
        }

        public virtual void OnNewToken(string token)
        {
        }

        public virtual void OnMessageReceived(RemoteMessage message)
        {
        }

        public virtual void OnSendError(string msgId, Java.Lang.Exception exception)
        {
        }
    }

    public class RemoteMessage : Java.Lang.Object
    {
        /// <summary>A message as delivered to the device, with its data payload.</summary>
        public RemoteMessage(IDictionary<string, string> data)
        {
            Data = new Dictionary<string, string>(data ?? new Dictionary<string, string>());
        }

        public IDictionary<string, string> Data { get; }
    }
}
