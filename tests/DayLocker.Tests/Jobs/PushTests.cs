/*
 * Checks push registration and incoming messages through the transcript, the server log, the
 * server's stored registrations, and the phone's preference and token files. The second test runs
 * the same phone folder twice against one server: the second run starts signed in, signs out, and
 * only then gets its message.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DayLocker.Tests.Jobs
{
    /// <summary>
    /// Push registration after sign-in, a new token, and messages received signed in and signed
    /// out, through the app as the head starts it.
    /// </summary>
    public class PushTests
    {
        /// <summary>
        /// Parses the server state on each call and keeps the push registrations whose User field
        /// equals the given user.
        /// </summary>
        private static JObject[] Registrations(LockerServer server, string user) =>
            ((JArray)JObject.Parse(server.State())["PushRegistrations"]).Cast<JObject>()
                .Where(r => (string)r["User"] == user).ToArray();

        [Fact]
        public void SignIn_RegistersTheInstallsToken_AndANewTokenRegistersAgain()
        {
            using var server = new LockerServer();
            var phone = Run.NewPhone();

            var screen = Run.Phone(server, phone, Run.SignIn + @"
waitfor ""registered successfully""
screen
newtoken
waitfor ""Push notification registered successfully."" 10000
screen");

            Assert.DoesNotContain("timeout waiting", screen);
            // Two successful registrations and a deregister call, yet only one stored registration
            // below, so the earlier registration was removed.
            Assert.Equal(2, Run.Count(screen, "toast: Push notification registered successfully."));
            Assert.Equal(2, Run.Count(server.Log, "POST /api/pushnotificationregistrations/register -> 200"));
            Assert.Contains("POST /api/pushnotificationregistrations/deregister -> 200", server.Log);

            // One registration is left, the one the app keeps, with the install's current token.
            var registration = Assert.Single(Registrations(server, "alice@example.com"));
            var preferences = Run.Preferences(phone);
            // The registration id and device token the app saved must match the registration the
            // server kept.
            Assert.Equal((string)registration["RegistrationId"], (string)preferences["AzureRegistrationID"]);
            Assert.Equal((string)registration["DeviceToken"], (string)preferences["DeviceToken"]);
            Assert.True((bool)preferences["PushNotificationsEnabled"]);
            var installTokens = JObject.Parse(File.ReadAllText(Path.Combine(phone, "firebase-instance-id.json")));
            // The install token file holds a single property, and its value must be the token that
            // was registered.
            Assert.Equal((string)registration["DeviceToken"], (string)installTokens.Properties().Single().Value);
        }

        [Fact]
        public void AMessage_SignedIn_ShowsANotificationAndTheBadge_AndSignedOut_IsDropped()
        {
            using var server = new LockerServer();
            var phone = Run.NewPhone();

            var signedIn = Run.Phone(server, phone, Run.SignIn + @"
push ""Your parcel is ready"" 3
waitfor ""badge: 3""
screen
refresh
wait 2000
screen");

            Assert.DoesNotContain("timeout waiting", signedIn);
            // Slice from the push echo up to the refresh echo: what the push produced before the
            // reload.
            var afterPush = signedIn.Substring(signedIn.IndexOf("> push"), signedIn.IndexOf("> refresh") - signedIn.IndexOf("> push"));
            Assert.Contains("notification: DayLocker: Your parcel is ready (3) [channel " + SYBEZO.SELTETIA.DayLocker.Droid.MainActivity.CHANNEL_ID + "]", afterPush);
            Assert.Contains("badge: 3", afterPush);
            // Reloading the reservations clears the badge.
            var afterRefresh = signedIn.Substring(signedIn.IndexOf("> refresh"));
            Assert.DoesNotContain("badge:", afterRefresh);
            // Two reservation loads: the one after sign-in and the one from the refresh.
            Assert.Equal(2, Run.Count(server.Log, "GET /api/locker/reservations -> 200"));

            var signedOut = Run.Phone(server, phone, @"
waitfor ""Locker A12"" 20000
flyout
tap ""Sign out""
waitfor ""== Sign in =="" 10000
push ""Another parcel"" 5
wait 500
screen
log");

            Assert.DoesNotContain("timeout waiting", signedOut);
            // The message still arrives after sign-out, but no notification, badge or text from it
            // appears.
            Assert.Contains("FCM Message Received!", signedOut);
            Assert.DoesNotContain("Another parcel (5)", signedOut);
            Assert.DoesNotContain("notification: DayLocker: Another parcel", signedOut);
            Assert.DoesNotContain("badge:", signedOut);
        }
    }
}
