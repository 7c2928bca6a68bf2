// Stand-in for Xamarin.AndroidX.Core's AndroidX.Core.App.NotificationCompat: the builder records
// what the phone shows (channel, title, text, number) and Build gives the Android.App.Notification
// the notification manager posts.
using Android.App;
using Android.Content;
using Android.Graphics;

namespace AndroidX.Core.App
{
    public static class NotificationCompat
    {
        public class Builder : Java.Lang.Object
        {
            private readonly Notification notification = new Notification();

            public Builder(Context context, string channelId)
            {
                notification.ChannelId = channelId;
            }

            /// <summary>
            /// These setters ignore their arguments, so a built notification has no icon,
            /// vibration, sound, auto-cancel, visibility or tap intent. AndroidX's builder stores
            /// each one.
            /// </summary>
            public Builder SetLargeIcon(Bitmap icon) => this;
            public Builder SetSmallIcon(int icon) => this;
            public Builder SetVibrate(long[] pattern) => this;
            public Builder SetSound(Android.Net.Uri sound) => this;
            public Builder SetAutoCancel(bool autoCancel) => this;
            public Builder SetVisibility(int visibility) => this;
            public Builder SetContentIntent(PendingIntent intent) => this;

            public Builder SetContentTitle(string title)
            {
                notification.Title = title;
                return this;
            }

            public Builder SetContentText(string text)
            {
                notification.Text = text;
                return this;
            }

            public Builder SetNumber(int number)
            {
                notification.Number = number;
                return this;
            }

            public Notification Build()
            {
                return new Notification
                {
                    ChannelId = notification.ChannelId,
                    Title = notification.Title,
                    Text = notification.Text,
                    Number = notification.Number,
                };
            }
        }
    }
}
