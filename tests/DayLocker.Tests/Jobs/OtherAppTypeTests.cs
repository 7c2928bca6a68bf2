/*
 * Runs the phone as other app types by passing an --app-type argument, after a first run as the
 * default type has signed in and left its state in the phone folder. Each test scripts a session,
 * splits the transcript into the outputs of its screen and flyout commands, and checks those
 * pieces by index together with the server's request log and stored state. One LockerServer serves
 * every run within a test, so changes such as a new password carry over from one run to the next.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace DayLocker.Tests.Jobs
{
    /// <summary>
    /// The core's pages that belong to the other app types' shells (generic AppShell, Personal),
    /// through the app as the head starts it with another AppType (the device's --app-type). The
    /// generic and Personal types send no sign-in request, so the phone signs in as the DayLocker
    /// app first and starts again, signed in, as the other type.
    /// </summary>
    public class OtherAppTypeTests
    {
        /// <summary>
        /// Passed through as an extra argument to the phone run; the generic shell is reached
        /// through this type.
        /// </summary>
        private const string Generic = "--app-type Courier";
        private const string Personal = "--app-type Personal";

        /// <summary>What each `screen` (and `flyout`) command of the run printed, in order.</summary>
        private static string[] Screens(string output) =>
            output.Split("\n> ").Where(c => c.StartsWith("screen") || c.StartsWith("flyout")).ToArray();

        /// <summary>
        /// Signs in on a fresh phone as the default app type and returns that phone's folder, so a
        /// later run with --app-type starts already signed in. It fails at once if the sign-in run
        /// timed out waiting for anything.
        /// </summary>
        private static string SignedInPhone(LockerServer server)
        {
            var phone = Run.NewPhone();
            var first = Run.Phone(server, phone, Run.SignIn);
            Assert.DoesNotContain("timeout waiting", first);
            return phone;
        }

        [Fact]
        public void GenericShell_History_FiltersAndSorts_AndAnItemShowsItsTransactionsNewestFirst()
        {
            using var server = new LockerServer();
            var phone = SignedInPhone(server);

            var run = Run.Phone(server, phone, @"
waitfor ""Locker A12"" 20000
flyout
tap ""My history""
waitfor 1Z999AA10123450001
screen
tap Filter
tap Collected
tap ""Apply filter""
wait 1500
screen
tap Sort
tap ""Sort by""
answer ""Tracking number (ascending)""
wait 300
tap ""Apply sort""
wait 1500
screen
select JD014600006281230001
waitfor ""Pickup time expired""
screen
", Generic);

            // screens[0] is the flyout output, and the screen commands follow in script order from
            // index 1: the full list, the filtered list, the sorted list and the item page.
            var screens = Screens(run);
            Assert.Contains("flyout 3: My history", screens[0]);
            // The first history request asks from one year back, so the expected date is today
            // minus a year on this machine's clock.
            var from = DateTime.Now.AddYears(-1).ToString("yyyy-MM-dd");
            Assert.Contains($"GET /api/packages/archived?trackingNumber=&courier=&fromDateUtc={from}", server.Log);
            // The default request has all three statuses set, sorts by drop-off time with
            // direction 1, and asks for page 1 of 25.
            Assert.Contains("isCollected=True&isRecovered=True&isFlagged=True&sortColumn=DropOffTimeUtc&sortDirection=1&page=1&pageSize=25 -> 200", server.Log);
            var all = screens[1];
            Assert.Contains("== My history ==", all);
            Assert.Contains("item 1: 1Z999AA10123450001 | UPS | Collected", all);
            Assert.Contains("item 2: JD014600006281230001 | DHL | Recovered", all);
            Assert.Contains("item 3: 9400111899223197420001 | USPS | Flagged", all);
            Assert.Contains("item 4: 1Z999AA10123440002 | UPS | Collected", all);
            Assert.DoesNotContain("item 5:", all);

            // Collected unticked: the request and the list change.
            Assert.Contains("isCollected=False&isRecovered=True&isFlagged=True&sortColumn=DropOffTimeUtc&sortDirection=1", server.Log);
            // With the first status unticked, the two items carrying it disappear from the list.
            var filtered = screens[2];
            Assert.Contains("item 1: JD014600006281230001", filtered);
            Assert.Contains("item 2: 9400111899223197420001", filtered);
            Assert.DoesNotContain("1Z999AA", filtered);

            // Tracking number ascending.
            Assert.Contains("isCollected=False&isRecovered=True&isFlagged=True&sortColumn=TrackingNumber&sortDirection=0", server.Log);
            var sorted = screens[3];
            Assert.Contains("item 1: 9400111899223197420001", sorted);
            Assert.Contains("item 2: JD014600006281230001", sorted);

            var item = screens[4];
            Assert.Contains("== JD014600006281230001 ==", item);
            Assert.Contains("GET /api/packages/gethistory/", server.Log);
            // The positions in the item page fix the order of its history: the recovered entry
            // first, then the expiry, then the drop-off.
            var recovered = item.IndexOf("Recovered by the courier");
            var expired = item.IndexOf("Pickup time expired");
            var dropped = item.IndexOf("Dropped off in locker B02");
            Assert.True(recovered > 0 && recovered < expired && expired < dropped, item);
            Assert.Contains("image: line_start.png", item);
            Assert.Contains("image: line_end.png", item);
        }

        [Fact]
        public void GenericShell_Menu_Profile_ChangePassword_ContactUs()
        {
            using var server = new LockerServer();
            var phone = SignedInPhone(server);

            var run = Run.Phone(server, phone, @"
waitfor ""Locker A12"" 20000
flyout
tap ""My profile""
waitfor ""E-mail notifications""
screen
tap 3
wait 1500
tap Back
wait 500
flyout
tap ""My profile""
waitfor ""E-mail notifications""
screen
tap Back
wait 500
flyout
tap ""Change password""
waitfor ""Current password""
type ""Current password"" Alice#2024
type ""New password"" Alice#2025
type ""Confirm password"" Alice#2026
tap Save
wait 500
screen
answer OK
type ""Confirm password"" Alice#2025
tap Save
waitfor ""Locker A12""
screen
flyout
tap ""Contact us""
waitfor ""Reception desk""
screen
", Generic);

            var screens = Screens(run);
            // screens[1] is the profile before "tap 3" flips switch 3, the e-mail notifications
            // switch; screens[3] is the profile opened again afterwards, which must show the saved
            // off state.
            var profile = screens[1];
            Assert.Contains("== My profile ==", profile);
            Assert.Contains("Alice Moreau", profile);
            Assert.Contains("E-mail notifications\n  switch 3: on", profile.Replace("\r", ""));
            Assert.Contains("PUT /api/profile/emailnotification/False -> 200", server.Log);
            // The server's stored user must carry the change too, not only the page.
            Assert.Matches("\"Email\":\\s*\"alice@example.com\"[^}]*\"EmailNotifications\":\\s*false", server.State());
            Assert.Contains("E-mail notifications\n  switch 3: off", screens[3].Replace("\r", ""));

            // A confirmation that does not match is refused before anything is sent.
            Assert.Contains("The new password and its confirmation do not match.", screens[5]);
            // Exactly one change-password request across both Save taps shows that the mismatched
            // first try sent nothing.
            Assert.Single(Regex.Matches(server.Log, "POST /api/accounts/change-password"));
            Assert.Contains("POST /api/accounts/change-password -> 200", server.Log);
            Assert.Contains("toast: Your password has been changed.", screens[6]);

            Assert.Contains("== Contact us ==", screens[8]);
            Assert.Contains("Reception desk: +44 20 7946 0018", screens[8]);

            // The old password no longer signs in; the new one does.
            var other = Run.Phone(server, Run.NewPhone(), Run.SignIn + "screen\n");
            // A refused sign-in shows up as the sign-in script timing out while it waits for the
            // first locker.
            Assert.Contains("timeout waiting for Locker A12", other);
            Assert.Contains("POST /api/auth/login -> 401", server.Log);
            // The same sign-in script with the new password swapped in, on a fresh phone against
            // the same server.
            var again = Run.Phone(server, Run.NewPhone(), Run.SignIn.Replace("Alice#2024", "Alice#2025"));
            Assert.DoesNotContain("timeout waiting", again);
        }

        [Fact]
        public void PersonalShell_Packages_GroupedAndCached_DetailOpensTheLockerRemotely()
        {
            using var server = new LockerServer();
            var phone = SignedInPhone(server);

            var run = Run.Phone(server, phone, @"
waitfor 1Z999AA10123456784 20000
screen
network off
refresh
wait 1500
screen
answer 1
network on
beacon 100 1 1.0
waitfor ""Open locker""
screen
select 1Z999AA10123456784
waitfor ""== Package ==""
screen
select 1Z999AA10123456784
waitfor ""Open locker""
tap ""Open locker""
waitfor Collected
wait 3000
screen
", Personal);

            // screens[0] is the grouped list, [1] the list after an offline refresh, [2] the list
            // with the beacon near, [3] the package page and [4] the list after the locker opened.
            var screens = Screens(run);
            var list = screens[0];
            Assert.Contains("== My packages ==", list);
            var mailroom = list.IndexOf("-- Tower A Mailroom --");
            var central = list.IndexOf("-- Central Station Kiosk --");
            var harbour = list.IndexOf("-- Harbour Mall Kiosk --");
            // The index checks fix the order of the group headings and that each tracking number
            // sits under its own heading.
            Assert.True(mailroom > 0 && mailroom < central && mailroom < harbour, list);
            Assert.True(list.IndexOf("9400111899223197428490") > mailroom && list.IndexOf("9400111899223197428490") < central, list);
            Assert.True(list.IndexOf("1Z999AA10123456784") > central, list);
            Assert.True(list.IndexOf("JD014600006281230914") > harbour, list);

            // Cached, and shown from the cache when a refresh finds no network.
            var cache = File.ReadAllText(Path.Combine(phone, "TZCourierDay.blobs.json"));
            Assert.Contains("PackageStorage", cache);
            Assert.Contains("1Z999AA10123456784", cache);
            Assert.Single(Regex.Matches(server.Log, "GET /api/packages -> 200"));
            Assert.Contains("-- Tower A Mailroom --", screens[1]);
            Assert.Contains("1Z999AA10123456784", screens[1]);

            // The beacon of kiosk 1001 near: the locker bank package can be opened.
            Assert.Contains("button 2: Open locker", screens[2]);

            Assert.Contains("== Package ==", screens[3]);
            // The asterisk follows the number of the selected item in the printed list.
            Assert.Matches(@"item \d+ \*: 1Z999AA10123456784", screens[3]);
            Assert.Contains("PIN 604218", screens[3]);

            Assert.Contains("POST /api/locker/open -> 200", server.Log);
            Assert.Contains("1Z999AA10123456784 | UPS | Collected", screens[4]);
            // Once collected, the package no longer offers the unlock.
            Assert.DoesNotContain("Open locker", screens[4]);
            Assert.Matches("\"TrackingNumber\":\\s*\"1Z999AA10123456784\",\\s*\"Status\":\\s*\"Collected\"", server.State());
        }

        [Fact]
        public void SignUp_And_ForgotPassword_ReachTheServerForTheVerificationCode()
        {
            using var server = new LockerServer();

            // First run: a new address moves on to the code step, and the server records a sign-up
            // code mail.
            var run = Run.Phone(server, Run.NewPhone(), @"
waitfor ""Sign in""
goto //signup
waitfor ""Send verification code""
type E-mail dave@example.com
tap ""Send verification code""
waitfor ""[Verification code]""
screen
", Generic);
            // Nothing calls the sign-up view model's OnNavigatedTo on a shell route, so a second
            // visit would keep the code step: the already-registered address goes on a new start.
            run += Run.Phone(server, Run.NewPhone(), @"
waitfor ""Sign in""
goto //signup
waitfor ""Send verification code""
type E-mail alice@example.com
tap ""Send verification code""
waitfor ""Forgot password""
screen
answer ""Forgot password""
waitfor ""== Forgot password ==""
type E-mail alice@example.com
tap ""Send verification code""
waitfor ""[Verification code]""
screen
", Generic);

            // The two transcripts are joined before splitting, so screens[0] comes from the first
            // run and [1] and [2] from the second.
            var screens = Screens(run);
            Assert.Contains("== Sign up ==", screens[0]);
            Assert.Contains("entry 1 [Verification code]", screens[0]);
            Assert.Contains("[mail] sign-up verification code for dave@example.com", server.Log);
            Assert.Contains("already registered", screens[1]);
            // The already registered address gets 409 Conflict, which the app shows as the already
            // registered prompt.
            Assert.Contains("POST /api/registrations/validateemail -> 409", server.Log);
            Assert.Contains("== Forgot password ==", screens[2]);
            Assert.Contains("entry 1 [Verification code]", screens[2]);
            Assert.Contains("[mail] password reset code for alice@example.com", server.Log);
            Assert.Contains("POST /api/accounts/validateemail -> 200", server.Log);
        }
    }
}
