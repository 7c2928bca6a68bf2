/*
 * Android platform service, exported through System.Composition. It reads the app version, gets a
 * Firebase token and registers or unregisters it with the injected push service, clears the
 * launcher badge, renders QR codes as PNG bytes, formats UTC times for display and ends the
 * process. Push state lives in UserPreference as an enabled flag, a registration id and a device
 * token. The register and unregister callbacks write them together, and both methods read them to
 * decide whether to act.
 */
using ME.Leolin.Shortcutbadger;
using System;
using System.Composition;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Firebase.Iid;
using SYBEZO.Core.Interfaces;
using SYBEZO.Core.Messages;
using Android.Graphics;
using static Android.Graphics.Bitmap;
using ZXing;
using ZXing.Mobile;
using ZXing.QrCode;
using System.IO;
using SYBEZO.Core.Android.Helpers;
using Java.Text;
using Java.Util;
using DateFormat = Java.Text.DateFormat;
using TimeZone = Java.Util.TimeZone;

namespace SYBEZO.Core.Android.Services
{
    [Export(typeof(IPlatformServiceEx))]
    [Shared]
    public class PlatformService : IPlatformServiceEx
    {
        private IPushNotificationService _pushNotificationService;
        private IPushNotificationMessenger _pushNotificationMessenger;

        /// <summary>
        /// Holds the push state; it is set by property import after the constructor runs.
        /// </summary>
        [Import] public IUserPreferenceEx UserPreference { get; set; }

        [Import] public IAppData AppData { get; set; }

        [ImportingConstructor]
        public PlatformService(IPushNotificationService pushNotificationService, IPushNotificationMessenger messenger)
        {
            _pushNotificationService = pushNotificationService;
            _pushNotificationMessenger = messenger;
        }

        public string GetVersionNumber()
        {
            var context = Application.Context;
            return context.PackageManager.GetPackageInfo(context.PackageName, 0).VersionName;
        }

        /// <summary>
        /// The blocking token call runs on a pool thread, and any exception becomes a null token,
        /// which RegisterPushNotification treats as nothing to do.
        /// </summary>
        async Task<string> GetToken()
        {
            return await Task.Run<string>(() =>
            {
                try
                {
                    var senderID = AppData.FCMSenderId;
                    return FirebaseInstanceId.Instance.GetToken(senderID, "FCM");
                }
                catch (Exception)
                {
                    return null;
                }
            });
        }

        public async Task RegisterPushNotification()
        {
            var token = await GetToken();
            var fcmToken = token;

            if (string.IsNullOrEmpty(fcmToken))
                return;
            // An existing registration id skips the call, so registering again first needs
            // UnRegisterPushNotification or a failed callback to clear it.
            if (!string.IsNullOrEmpty(UserPreference.PushRegistrationId))
                return;

            await _pushNotificationService.Register(fcmToken, "gcm", (success, data) =>
            {
                // The result is applied on the main looper, so the preference writes and the Toast
                // run on the UI thread whichever thread calls back.
                using (var h = new Handler(Looper.MainLooper))
                {
                    h.Post(() =>
                    {
                        // On success, the returned data is stored as the registration id along
                        // with the token; on failure, all three values are blanked.
                        if (success)
                        {
                            UserPreference.PushNotificationEnabled = true;
                            UserPreference.PushRegistrationId = data;
                            UserPreference.DeviceToken = fcmToken;
                            var msg = "Push notification registered successfully.";
                            Toast.MakeText(Application.Context, msg, ToastLength.Long).Show();
                        }
                        else
                        {
                            UserPreference.PushNotificationEnabled = false;
                            UserPreference.PushRegistrationId = "";
                            UserPreference.DeviceToken = "";
                        }
                    });
                }
            });
        }

        public async Task UnRegisterPushNotification()
        {
            // Needs both a token and a registration id; otherwise nothing is sent.
            if (!string.IsNullOrEmpty(UserPreference.DeviceToken) && !string.IsNullOrEmpty(UserPreference.PushRegistrationId))
            {
                // The callback clears the state and notifies the messenger whether or not success
                // is true.
                await _pushNotificationService.UnRegister(UserPreference.DeviceToken, UserPreference.PushRegistrationId, (success) =>
                {
                    _pushNotificationMessenger.NotifyUnRegistered();
                    UserPreference.DeviceToken = string.Empty;
                    UserPreference.PushRegistrationId = string.Empty;
                    UserPreference.PushNotificationEnabled = false;
                });
            }
        }

        /// <summary>
        /// Fire and forget: the instance id is deleted on the pool, then a fresh token is requested
        /// and discarded. ContinueWith with default options runs even if the deletion threw.
        /// </summary>
        public void RevokeTokens()
        {
            Task.Run(() =>
            {
                // Remove device token from firebase
                FirebaseInstanceId.Instance.DeleteInstanceId();
            }).ContinueWith(async (arg) =>
            {
                await GetToken();
            });
        }

        public void ClearNotificationBadge()
        {
            // Clear app icon badge notification
            ShortcutBadger.RemoveCount(global::Android.App.Application.Context);

            // Tells the messenger the count is now 0.
            _pushNotificationMessenger.Notify(0);
        }

        public byte[] GenerateQrCodeImage(string pin)
        {
            // Blank input gives an empty array rather than null.
            if (String.IsNullOrWhiteSpace(pin))
            {
                return new byte[0];
            }

            var qrwriter = new ZXing.Mobile.BarcodeWriter
            {
                Format = ZXing.BarcodeFormat.QR_CODE,
                Options = new ZXing.Common.EncodingOptions
                {
                    Width = 400,
                    Height = 400,
                    Margin = 0,
                }
            };

            var img = new MemoryStream();
            // PNG is lossless, so quality 0 does not degrade the 400 by 400, zero-margin image.
            qrwriter.Write(pin).Compress(CompressFormat.Png, 0, img);

            return img.ToArray();
        }

        public String ConvertUtcToFormattedString(System.DateTime dateTimeUtc)
        {
            Context context = Application.Context;
            // Date and time patterns come from the device settings and are joined with a space;
            // the Date holds the instant from ToNativeDate with no shift.
            DateFormat df = global::Android.Text.Format.DateFormat.GetDateFormat(context);
            DateFormat tf = global::Android.Text.Format.DateFormat.GetTimeFormat(context);
            Date d = dateTimeUtc.ToNativeDate();
            String s = df.Format(d) + " " + tf.Format(d);
            return s;
        }

        /// <summary>
        /// Shifts by the default zone's offset from UTC: with the device at UTC+2 and no DST, 10:00
        /// UTC in gives 12:00 out, still marked Kind Utc by ToDateTime.
        /// </summary>
        public System.DateTime ConvertUtcToLocalTime(System.DateTime dateTimeUtc)
        {
            TimeZone fromTimeZone = TimeZone.GetTimeZone("UTC");
            TimeZone toTimeZone = TimeZone.Default;
            Date d = dateTimeUtc.ToNativeDate();
            Date convertDate = d.ConvertTimeZone(fromTimeZone, toTimeZone);
            return convertDate.ToDateTime();
        }

        public string ConvertUtcToDeviceTimeFormattedString(System.DateTime dateTimeUtc)
        {
            Context context = Application.Context;
            DateFormat df = global::Android.Text.Format.DateFormat.GetDateFormat(context);
            DateFormat tf = global::Android.Text.Format.DateFormat.GetTimeFormat(context);

            TimeZone fromTimeZone = TimeZone.GetTimeZone("UTC");
            TimeZone toTimeZone = TimeZone.Default;

            Date d = dateTimeUtc.ToNativeDate();
            // Same as ConvertUtcToFormattedString, except the Date is first shifted by the default
            // zone's offset.
            Date convertDate = d.ConvertTimeZone(fromTimeZone, toTimeZone);
            String s = df.Format(convertDate) + " " + tf.Format(convertDate);
            return s;
        }

        public string ConvertUtcToTimeZoneTimeFormattedString(System.DateTime dateTimeUtc, string timeZone)
        {
            Context context = Application.Context;
            DateFormat df = global::Android.Text.Format.DateFormat.GetDateFormat(context);
            DateFormat tf = global::Android.Text.Format.DateFormat.GetTimeFormat(context);

            TimeZone fromTimeZone = TimeZone.GetTimeZone("UTC");
            TimeZone toTimeZone = TimeZone.Default;

            string timeZoneName = timeZone;
            // Java returns GMT for an unknown id instead of throwing, so the catch covers other
            // failures; in that case the default zone is used and labelled with its short display
            // name.
            try
            {
                toTimeZone = TimeZone.GetTimeZone(timeZone);
            }
            catch (System.Exception)
            {
                timeZoneName = TimeZone.Default.GetDisplayName(false, TimeZoneStyle.Short, Locale.Default);
            }

            Date d = dateTimeUtc.ToNativeDate();
            Date convertDate = d.ConvertTimeZone(fromTimeZone, toTimeZone);
            // Output is the date, a space, the time, then the zone label in parentheses; the label
            // is the timeZone argument unless the lookup threw.
            String s = df.Format(convertDate) + " " + tf.Format(convertDate) + " (" + timeZoneName + ")";
            return s;
        }

        public void CloseApp()
        {
            // Kills the app's own process at once.
            global::Android.OS.Process.KillProcess(global::Android.OS.Process.MyPid());
        }
    }
}
