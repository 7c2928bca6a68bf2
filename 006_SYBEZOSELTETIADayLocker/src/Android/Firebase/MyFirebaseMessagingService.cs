/*
 * Handles Firebase Cloud Messaging callbacks for the app: it re-registers push notifications when
 * the token changes, and turns each incoming data message into a launcher badge count and a system
 * notification. The constructor fills the imported messenger, platform-service and preference
 * properties through the composition provider, and both callbacks depend on them. A new token is
 * stored in a static property and the badge is cleared, then registration is redone through the
 * platform service. A received message is dropped unless a stored auth token exists; otherwise its
 * "alert" and "badge" values go to the messenger, the launcher badge and a notification on the
 * channel shared with MainActivity.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Android.Util;
using Firebase.Messaging;
using ME.Leolin.Shortcutbadger;
using Plugin.Permissions;
using System;
using System.Composition;
using System.Linq;
using System.Threading.Tasks;
using Calmeno.Library.Composition;
using SYBEZO.Core.Interfaces;
using SYBEZO.Core.Messages;
using SYBEZO.SELTETIA.DayLocker.Droid;
using AndroidX.Core.App;

namespace SYBEZO.SELTETIA.DayLocker.Android.Firebase
{
    [Service]
    [IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]

    public class MyFirebaseMessagingService : FirebaseMessagingService
    {
        // Fetched again from the system on every SendNotification call, so nothing else may rely
        // on it being set.
        NotificationManager notificationManager;
        private static string newsChannelDescription = "Package Lockers";
        [System.Composition.Import]
        public IPushNotificationMessenger PushNotificationMessenger { get; set; }

        [System.Composition.Import]
        public IPlatformServiceEx PlatformService { get; set; }

        [System.Composition.Import]
        public IUserPreferenceEx UserPreference { get; set; }

        // The builder in SendNotification uses the same id, so notifications post to the channel
        // that MainActivity also names.
        private string newsChannelId = MainActivity.CHANNEL_ID;

        private NotificationImportance importance = NotificationImportance.High;

        //High Importance
        private long[] vibrationPattern = { 500, 500, 500, 500, 500, 500, 500, 500, 500 };

        // Holds the most recent token seen by OnTokenRefresh; only this class can set it.
        public static string GcmRegistrationID { get; private set; }

        public MyFirebaseMessagingService()
            : base()
        {
            // OnTokenRefresh reads UserPreference and PlatformService without null checks, so
            // those imports must be resolved here before any callback runs.
            CompositionProvider.Current.SatisfyImports(this);
        }

        // Because this is async void, it returns to Firebase at the first await that doesn't
        // complete synchronously, and the rest of OnTokenRefresh finishes later.
        public async override void OnNewToken(string newToken)
        {
            base.OnNewToken(newToken);
            global::Android.Util.Log.Info(nameof(MyFirebaseMessagingService), $"Firebase Token: {newToken}");
            await OnTokenRefresh(newToken);
        }

        private async Task OnTokenRefresh(string token)
        {
            MyFirebaseMessagingService.GcmRegistrationID = token;
            try
            {
                // Clears any launcher badge; launchers without badge support throw, which the
                // catch below only logs.
                ShortcutBadger.RemoveCount(global::Android.App.Application.Context);
            }
            catch (Exception ex)
            {
                Log.Verbose("FCM", "Some devices don't support BADGE_COUNT_UPDATE");
            }
            Log.Verbose("FCM", "Token Refresh: " + token);
            // Unregistering always runs first, so a token refresh while signed out or with pushes
            // disabled leaves the device unregistered; registering again happens only when both
            // conditions below hold. The enabled flag is read first: unregistering clears it.
            var pushEnabled = this.UserPreference.PushNotificationEnabled;
            await this.PlatformService.UnRegisterPushNotification();
           
            if (pushEnabled && !string.IsNullOrEmpty(this.UserPreference.AuthToken))
            {
                await this.PlatformService.RegisterPushNotification();

            }
        }

        public override void OnMessageReceived(RemoteMessage message)
        {
            Log.Info("FCM", "FCM Message Received!");
            // Despite the variable name, this is the stored auth token; with no token the message
            // is ignored, so a signed-out device gets no badge and no notification.
            String username = global::Android.App.Application.Context.GetSharedPreferences("RunningAssistant.preferences", FileCreationMode.Private).GetString("AuthToken", string.Empty);
            if (string.IsNullOrEmpty(username))
            {
                return;
            }

            var badgeValue = 0;
            var userMessage = string.Empty;
            message.Data.TryGetValue("alert", out userMessage);

            string badge = string.Empty;
            if (message.Data.TryGetValue("badge", out badge))
            {
                // A missing or non-numeric badge leaves the count at 0, for example "abc" gives 0
                // and "5" gives 5.
                int.TryParse(badge, out badgeValue);

            }

            try
            {
                // The messenger is optional, and any exception from it is swallowed, so the badge
                // and notification below still happen.
                var pushNotificationCommand = this.PushNotificationMessenger;
                if (pushNotificationCommand != null)
                {
                    pushNotificationCommand.Notify(badgeValue);
                    pushNotificationCommand.NotifyForceRefresh();
                }
            }
            catch (Exception ex)
            {

            }

            try
            {
                // A count of 0, from a missing or unparsable badge, is still applied.
                ShortcutBadger.ApplyCount(global::Android.App.Application.Context, badgeValue);
            }
            catch (Exception ex)
            {
              // Some devices don't support BADGE_COUNT_UPDATE

            }

            {

                
                // A notification is posted for every accepted message, titled with the app name,
                // even when no alert text was sent.
                string title = this.GetString(Resource.String.app_name);
                SendNotification(title, userMessage, badgeValue);

            }
           
        }

        void SendNotification(string title, string message, int badgeCount)
        {
            var intent = new Intent(this, typeof(MainActivity));
            // SingleTop makes a tap reuse a MainActivity instance already on top of the stack
            // instead of starting another.
            intent.AddFlags(ActivityFlags.SingleTop);
            // With OneShot the pending intent can be sent only once.
            var pendingIntent = PendingIntent.GetActivity(this, 0, intent, PendingIntentFlags.OneShot);
            notificationManager = (NotificationManager) GetSystemService(Context.NotificationService);

            // Notification channels exist only from Android 8.0; creating a channel with an
            // existing id is allowed but doesn't change importance, lights or sound set by the
            // first creation.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                var chan1 = new NotificationChannel(newsChannelId, newsChannelDescription, importance);
                chan1.EnableLights(true);
                chan1.LightColor = Color.Red;
                chan1.EnableVibration(true);
                chan1.SetSound(RingtoneManager.GetDefaultUri(RingtoneType.Notification), new AudioAttributes.Builder()
                                             .SetContentType(AudioContentType.Sonification)
                                             .SetUsage(AudioUsageKind.Notification)
                                             .Build());
                notificationManager.CreateNotificationChannel(chan1);
            }
            // On Android 8.0 and later the channel's sound and vibration apply, and the builder's
            // SetVibrate and SetSound matter only on older versions.
            var notification = new NotificationCompat.Builder(this, newsChannelId)
                .SetLargeIcon(BitmapFactory.DecodeResource(this.Resources, Resource.Drawable.TzAppIcon))
                .SetSmallIcon(Resource.Drawable.TzAppIcon)
                .SetContentTitle(title)
                .SetContentText(message)
                .SetAutoCancel(true)
                .SetVisibility((int)NotificationVisibility.Private)
                .SetContentIntent(pendingIntent)
                .SetVibrate(vibrationPattern)
                    .SetSound(RingtoneManager.GetDefaultUri(RingtoneType.Notification))
                .SetNumber(badgeCount)
                .Build();
            
            // The fixed id 0 means each new message replaces the previous notification instead of
            // adding one.
            notificationManager.Notify(0, notification);
        }

        // Returns true only when a running process whose name equals the package name reports
        // Foreground importance; a missing process counts as not in the foreground.
        private bool IsApplicationInForeground()
        {
            var activityManager = (global::Android.App.ActivityManager)this.GetSystemService(Context.ActivityService);
            var appprocess = activityManager.RunningAppProcesses;
            var mainProcess = appprocess.FirstOrDefault(x => x.ProcessName.Equals(this.PackageName));


            if (mainProcess != null && mainProcess.Importance == global::Android.App.Importance.Foreground)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public override void OnSendError(string p0, Java.Lang.Exception p1)
        {
            base.OnSendError(p0, p1);
        }
    }
}
