/*
 * Runs scripted sessions on a simulated phone against a local LockerServer and checks the printed
 * transcript and the server's request log for help, terms, about and theme content. The transcript
 * echoes each script command as "> command" followed by its output, so the tests cut it at those
 * echoes to tell what happened before and after a step. Each test creates its own server and
 * disposes it when the test ends.
 */
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace DayLocker.Tests.Jobs
{
    /// <summary>
    /// Help, terms of use, about (with the browser page) and the theme from the server, through the
    /// app as the head starts it.
    /// </summary>
    public class ContentTests
    {
        private const string HelpText = "Open a locker: stand near the kiosk";

        [Fact]
        public void Help_ShowsTheServersHelp_BackClosesIt_AndOffline_NothingIsFetched()
        {
            using var server = new LockerServer();

            var screen = Run.Phone(server, Run.NewPhone(), Run.SignIn + @"
flyout
tap Help
waitfor ""Open a locker"" 10000
screen
tap Back
wait 500
screen
network off
flyout
tap Help
waitfor ""No internet"" 5000
screen
");

            // Everything before the network goes off counts as the online half; from that echo to
            // the end is the offline half.
            var online = screen.Substring(0, screen.IndexOf("> network off"));
            var offline = screen.Substring(screen.IndexOf("> network off"));
            Assert.Contains("== Help ==", online);
            Assert.Contains(HelpText, online);
            // Only the part after the Back tap is searched, so the list must show after help
            // closes, not merely somewhere earlier.
            Assert.Contains("== My lockers ==", online.Substring(online.IndexOf("> tap Back")));
            Assert.Contains("== Help ==", offline);
            Assert.Contains("No internet connection.", offline);
            Assert.DoesNotContain(HelpText, offline);
            // Exactly one help request is allowed, so a second logged request from the offline
            // visit would fail the test.
            Assert.Equal(1, Run.Count(server.Log, "GET /api/mobileappsettings/type//33 -> 200"));
        }

        [Fact]
        public void TermsOfUse_ShowsTheServersTerms_AndBackLandsOnMyLockers()
        {
            using var server = new LockerServer();
            var phone = Run.NewPhone();

            var screen = Run.Phone(server, phone, Run.SignIn + @"
flyout
tap ""Terms of use""
waitfor ""reserve a day locker"" 10000
screen
tap Back
waitfor ""Locker A12"" 10000
screen
");

            Assert.Contains("== Terms of use ==", screen);
            Assert.Contains("The DayLocker service lets residents reserve a day locker", screen);
            Assert.Contains("GET /api/mobileappsettings/type//32 -> 200", server.Log);
            var back = screen.Substring(screen.IndexOf("> tap Back"));
            Assert.Contains("== My lockers ==", back);
            // A timeout here would mean the list never showed again after Back.
            Assert.DoesNotContain("timeout waiting", back);
            Assert.DoesNotContain("/api/auth/logout", server.Log);
            // The saved preferences are upper-cased before the search, so the match holds whatever
            // case the user name was stored in.
            Assert.Contains("ALICE@EXAMPLE.COM", File.ReadAllText(Path.Combine(phone, "RunningAssistant.preferences.json")).ToUpperInvariant());
        }

        [Fact]
        public void About_ShowsVersionAndLicences_ALicenceOpensInTheBrowser_AndTheUnreachableServicesPageShowsNoContent()
        {
            using var server = new LockerServer();

            var screen = Run.Phone(server, Run.NewPhone(), Run.SignIn + @"
flyout
tap About
waitfor ""Licences"" 10000
screen
tap FluentValidation
wait 300
log
tap ""TZ Services""
waitfor ""No content"" 15000
screen
");

            Assert.Contains("Version 1.0.0", screen);
            Assert.Contains(": Xamarin.Essentials", screen);
            Assert.Contains("open url: https://github.com/JeremySkinner/FluentValidation/blob/master/License.txt", screen);
            // From the tap on the services link to the end of the transcript.
            var browser = screen.Substring(screen.IndexOf("> tap \"TZ Services\""));
            Assert.Contains("== Services ==", browser);
            Assert.Contains("No content is available right now.", browser);
            // An unreachable page must report missing content, not a lost network.
            Assert.DoesNotContain("No internet connection.", browser);
        }

        [Fact]
        public void Theme_ColourAndLogoComeFromTheServer_AndSignedOutTheDefaultsReturn()
        {
            using var server = new LockerServer();
            var phone = Run.NewPhone();

            // The three themeColor reads fall on the sign-in page before signing in, after signing
            // in, and after signing out.
            var screen = Run.Phone(server, phone, @"
waitfor ""Sign in""
resource themeColor
" + Run.SignIn + @"
wait 1000
resource themeColor
flyout
tap ""Sign out""
waitfor ""Sign in"" 10000
wait 500
resource themeColor
");

            Assert.Contains("GET /api/mobileappsettings/type//37 -> 200", server.Log);
            Assert.Contains("GET /api/mobileappsettings/type//36 -> 200", server.Log);
            // signedIn runs from the sign-in tap to the end and signedOut from the sign-out tap;
            // cutting each by the length of the later slice isolates one phase, so each colour is
            // checked only where it must appear.
            var signedIn = screen.Substring(screen.IndexOf("> tap \"Sign in\""));
            var signedOut = screen.Substring(screen.IndexOf("> tap \"Sign out\""));
            Assert.Contains("themeColor: #FF7A7979", screen.Substring(0, screen.Length - signedIn.Length));
            Assert.Contains("themeColor: #FF1A73E8", signedIn.Substring(0, signedIn.Length - signedOut.Length));
            Assert.Contains("themeColor: #FF7A7979", signedOut);
            // Carriage returns are removed so the two-line match holds whatever the line endings.
            Assert.Contains("-- flyout --\n  image: 176 bytes", screen.Replace("\r", ""));
            Assert.Contains("\"ThemeColor\":\"1A73E8\"", File.ReadAllText(Path.Combine(phone, "RunningAssistant.preferences.json")).Replace(" ", ""));
        }
    }
}
