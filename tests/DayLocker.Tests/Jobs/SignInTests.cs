using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DayLocker.Tests.Jobs
{
    /// <summary>
    /// Sign in, session and sign out, through the app as the head starts it.
    /// </summary>
    public class SignInTests
    {
        [Fact]
        public void SignIn_RefusesAWrongPassword_ThenShowsTheUsersReservations_AndAStartAgainStaysSignedIn()
        {
            using var server = new LockerServer();
            var phone = Run.NewPhone();

            // The first run is on a fresh folder, so the app starts at sign in.
            var refused = Run.Phone(server, phone, @"
waitfor ""Sign in""
screen
type ""User ID"" alice@example.com
type Password wrong
tap ""Sign in""
waitfor ""-- dialog --""
screen");
            Assert.Contains("== Sign in ==", refused);
            Assert.Contains("POST /api/auth/login -> 401", server.Log);
            Assert.Contains("Sign-in failed.", refused);
            // A missing or null AuthToken casts to null, and ?? turns it into "". The assert only
            // requires that no token was stored.
            Assert.Equal("", (string)Run.Preferences(phone)["AuthToken"] ?? "");

            // The same phone folder is reused, so preferences from the refused attempt carry over.
            var signedIn = Run.Phone(server, phone, Run.SignIn + "screen");
            Assert.Contains("Harbour Mall Kiosk", signedIn);
            Assert.Contains("Push notification registered successfully.", signedIn);
            var preferences = Run.Preferences(phone);
            Assert.Equal("alice@example.com", (string)preferences["UserName"]);
            Assert.Equal("482913", (string)preferences["LockerAccessCode"]);
            // The device token the phone saved must appear in the server's state, proving
            // registration reached the server.
            Assert.Contains((string)preferences["DeviceToken"], server.State());

            // This run has no sign-in steps. Reaching the reservations means the stored session
            // was used.
            var again = Run.Phone(server, phone, "waitfor \"Locker A12\" 20000\nscreen");
            Assert.DoesNotContain("timeout waiting", again);
            Assert.DoesNotContain("== Sign in ==", again);
        }

        [Fact]
        public async Task SignOut_FromTheMenu_EndsTheSessionOnTheServer_AndARevokedTokenSendsBackToSignIn()
        {
            using var server = new LockerServer();
            var phone = Run.NewPhone();

            // sleep and resume happen before signing out, which causes the second profile read
            // counted below.
            var signedOut = Run.Phone(server, phone, Run.SignIn + @"
sleep
resume
wait 1000
flyout
tap ""Sign out""
waitfor ""== Sign in =="" 10000
screen");
            Assert.DoesNotContain("timeout waiting", signedOut);
            // Signing in reads the profile once; the resume asks the server again for the token.
            Assert.Equal(2, Run.Count(server.Log, "GET /api/auth/getprofile -> 200"));
            Assert.Contains("POST /api/pushnotificationregistrations/deregister -> 200", server.Log);
            Assert.Contains("POST /api/auth/logout -> 200", server.Log);
            var preferences = Run.Preferences(phone);
            Assert.Equal("", (string)preferences["AuthToken"]);
            Assert.Equal("", (string)preferences["UserName"]);

            // Signed in again, the session is revoked on the server: the next call gets 401.
            Run.Phone(server, phone, Run.SignIn);
            // AuthToken holds a JSON object. Its AccessToken is the bearer token the app sends.
            var token = (string)JObject.Parse((string)Run.Preferences(phone)["AuthToken"])["AccessToken"];
            using (var http = new HttpClient())
            {
                http.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", token);
                // The session is revoked outside the app, so the app still holds the token on its
                // next start.
                Assert.True((await http.PostAsync(server.ApiUrl + "auth/logout", new StringContent("{}"))).IsSuccessStatusCode);
            }
            // With the revoked token, the next start must fall back to the sign-in screen.
            var revoked = Run.Phone(server, phone, "waitfor \"== Sign in ==\" 20000\nscreen");
            Assert.DoesNotContain("timeout waiting", revoked);
            Assert.Contains("GET /api/locker/reservations -> 401", server.Log);
        }
    }
}
