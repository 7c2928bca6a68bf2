using System.IO;
using Xunit;

namespace DayLocker.Tests.Jobs
{
    /// <summary>
    /// Sign in, session and sign out, through the app as the head starts it.
    /// </summary>
    public class SignInTests
    {
        private const string SignIn = @"
waitfor ""Sign in""
screen
type ""User ID"" alice@example.com
type Password Alice#2024
tap ""Sign in""
waitfor ""Locker A12"" 20000
screen
";

        [Fact]
        public void SignIn_ShowsTheUsersReservations_AndASecondStartStaysSignedIn()
        {
            using var server = new LockerServer();
            var phone = Run.NewPhone();

            var first = Run.Phone(server, phone, SignIn);

            Assert.Contains("== Sign in ==", first);
            Assert.Contains("POST /api/auth/login -> 200", server.Log);
            Assert.Contains("Harbour Mall Kiosk", first);
            Assert.Contains("Push notification registered successfully.", first);
            Assert.Contains("\"DeviceToken\"", server.State());
            Assert.Contains("ALICE@EXAMPLE.COM", File.ReadAllText(Path.Combine(phone, "RunningAssistant.preferences.json")).ToUpperInvariant());

            var second = Run.Phone(server, phone, "waitfor \"Locker A12\" 20000\nscreen");
            Assert.DoesNotContain("timeout waiting", second);
            Assert.DoesNotContain("== Sign in ==", second);
        }
    }
}
