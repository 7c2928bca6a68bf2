// Stand-in for Android.App of Mono.Android: the application context, activities and services
// with their lifecycle, and the notification and activity managers of the phone stand-in
// (notifications posted go to PhoneState.Notifications).
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Phone;
using PhoneNotification = Phone.Notification;

namespace Android.App
{
    public class Application : ContextWrapper
    {
        private static Context context;

        /// <summary>The application context (created on first use unless the host sets one).</summary>
        public static Context Context
        {
            get
            {
                lock (typeof(Application))
                    return context ?? (context = new Application());
            }
            // This setter exists only in the stub, so a host can swap the context; Mono.Android's
            // Application.Context is read-only.
            set
            {
                lock (typeof(Application))
                    context = value;
            }
        }
    }

    /// <summary>An activity. Its lifecycle is driven by the host (the device stand-in) through the Perform* methods.</summary>
    public class Activity : ContextWrapper
    {
        private static Activity resumed;

        /// <summary>The activity now in the foreground, if any.</summary>
        internal static Activity Resumed => resumed;

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }

        /// <summary>
        /// The public Perform* methods exist only in this stub; on Android the system itself drives
        /// the lifecycle callbacks.
        /// </summary>
        public void PerformCreate(Bundle savedInstanceState) => OnCreate(savedInstanceState);
        public void PerformStart() => OnStart();
        public void PerformResume()
        {
            OnResume();
            resumed = this;
        }

        public void PerformPause()
        {
            if (resumed == this)
                resumed = null;
            OnPause();
        }
        public void PerformStop() => OnStop();
        public void PerformDestroy() => OnDestroy();
    }

    public class Service : ContextWrapper
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public bool MainLauncher { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
            Actions = actions;
        }

        public string[] Actions { get; }
    }

    public enum NotificationImportance
    {
        None = 0,
        Min = 1,
        Low = 2,
        Default = 3,
        High = 4,
        Max = 5,
    }

    public enum NotificationVisibility
    {
        Secret = -1,
        Private = 0,
        Public = 1,
    }

    [Flags]
    public enum PendingIntentFlags
    {
        UpdateCurrent = 0x08000000,
        CancelCurrent = 0x10000000,
        NoCreate = 0x20000000,
        OneShot = 0x40000000,
        Immutable = 0x04000000,
    }

    public class PendingIntent : Java.Lang.Object
    {
        private PendingIntent(Intent intent, PendingIntentFlags flags)
        {
            Intent = intent;
            Flags = flags;
        }

        public Intent Intent { get; }
        public PendingIntentFlags Flags { get; }

        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            // The context and requestCode are ignored here. On Android the request code is part of
            // a pending intent's identity, so two intents that differ only in it stay distinct.
            return new PendingIntent(intent, flags);
        }
    }

    public class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance)
        {
            Id = id;
            Name = name;
            Importance = importance;
        }

        public string Id { get; }
        public string Name { get; }
        public NotificationImportance Importance { get; }
        public bool Lights { get; private set; }
        public int LightColor { get; set; }
        public bool Vibration { get; private set; }
        public Android.Net.Uri Sound { get; private set; }

        public void EnableLights(bool lights) => Lights = lights;
        public void EnableVibration(bool vibration) => Vibration = vibration;

        /// <summary>
        /// The stub drops the audio attributes, whereas Android's channel keeps them along with the
        /// sound.
        /// </summary>
        public void SetSound(Android.Net.Uri sound, Android.Media.AudioAttributes audioAttributes)
        {
            Sound = sound;
        }
    }

    /// <summary>A built notification (made by NotificationCompat.Builder).</summary>
    public class Notification : Java.Lang.Object
    {
        public string ChannelId { get; set; }
        /// <summary>
        /// Title and Text are stub properties; Android's Notification has no such members and keeps
        /// its title and text in Extras.
        /// </summary>
        public string Title { get; set; }
        public string Text { get; set; }
        public int Number { get; set; }
    }

    /// <summary>The phone's notification shade: a posted notification replaces the one with the same id.</summary>
    public class NotificationManager : Java.Lang.Object
    {
        internal static readonly NotificationManager Instance = new NotificationManager();
        private readonly Dictionary<string, NotificationChannel> channels = new Dictionary<string, NotificationChannel>();
        private readonly Dictionary<int, PhoneNotification> shown = new Dictionary<int, PhoneNotification>();

        public void CreateNotificationChannel(NotificationChannel channel)
        {
            // Re-creating a channel keeps the one the user already has.
            lock (channels)
            {
                if (!channels.ContainsKey(channel.Id))
                    channels[channel.Id] = channel;
            }
        }

        public void Notify(int id, Notification notification)
        {
            lock (channels)
            {
                if (Build.VERSION.SdkInt >= BuildVersionCodes.O && (notification.ChannelId == null || !channels.ContainsKey(notification.ChannelId)))
                {
                    PhoneState.WriteLog("NotificationManager: no channel \"" + notification.ChannelId + "\", notification dropped");
                    return;
                }
            }
            var posted = new PhoneNotification
            {
                Channel = notification.ChannelId,
                Title = notification.Title,
                Text = notification.Text,
                Number = notification.Number,
            };
            lock (PhoneState.Notifications)
            {
                if (shown.TryGetValue(id, out var old))
                    PhoneState.Notifications.Remove(old);
                shown[id] = posted;
                PhoneState.Notifications.Add(posted);
            }
            PhoneState.WriteLog("notification: " + posted.Title + ": " + posted.Text);
        }
    }

    public enum Importance
    {
        Foreground = 100,
        Visible = 200,
        Service = 300,
        Background = 400,
        Empty = 500,
        Gone = 1000,
    }

    /// <summary>The phone's one app process, in the foreground while one of its activities is resumed.</summary>
    public class ActivityManager : Java.Lang.Object
    {
        internal static readonly ActivityManager Instance = new ActivityManager();

        public IList<RunningAppProcessInfo> RunningAppProcesses => new List<RunningAppProcessInfo>
        {
            new RunningAppProcessInfo
            {
                ProcessName = Application.Context.PackageName,
                Importance = Activity.Resumed != null ? Importance.Foreground : Importance.Background,
            },
        };

        public class RunningAppProcessInfo : Java.Lang.Object
        {
            public string ProcessName { get; internal set; }
            public Importance Importance { get; internal set; }
        }
    }
}
