/*
 * Checks the reservation list, beacon-driven unlocking and the access code screen by scripting the
 * phone, then reading the screen transcript, the server log and the server's stored state. Helpers
 * cut a transcript into its screen outputs, pick one locker's line from a screen, and look up a
 * reservation in the server state. AssertOpenedNow checks that the server recorded an opening
 * within the last two minutes. DecodeQr reads the access QR image back from the PNG the phone
 * wrote, so the code shown as text can be compared with the code in the image.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;
using ZXing;

namespace DayLocker.Tests.Jobs
{
    /// <summary>
    /// My reservations, opening a locker by beacon proximity from the list and from the
    /// reservation detail, and my access QR code, through the app as the head starts it.
    /// </summary>
    public class ReservationTests
    {
        // The list waits 300 ms after showing the groups before it takes a selection or a refresh.
        private const string SignIn = Run.SignIn + "wait 1000\n";

        /// <summary>What each `screen` command printed, in order.</summary>
        private static string[] Screens(string transcript) =>
            Regex.Split(transcript.Replace("\r", ""), "\n> ").Where(b => b.StartsWith("screen\n")).ToArray();

        /// <summary>
        /// The locker name must be followed by a space, so "A1" cannot match "A12"; Single throws
        /// unless exactly one line matches.
        /// </summary>
        private static string Line(string screen, string locker) =>
            screen.Split('\n').Single(l => l.Contains("Locker " + locker + " "));

        /// <summary>
        /// Takes the text after "Last accessed" up to the next "|" or the line end, trimmed; if the
        /// line has no such text the result is an empty string.
        /// </summary>
        private static string LastAccessed(string screen, string locker) =>
            Regex.Match(Line(screen, locker), @"Last accessed ([^|]*)").Groups[1].Value.Trim();

        /// <summary>
        /// Parses the server state on each call and throws unless exactly one reservation has that
        /// locker number.
        /// </summary>
        private static JObject Reservation(LockerServer server, string locker) =>
            ((JArray)JObject.Parse(server.State())["Reservations"]).Cast<JObject>().Single(r => (string)r["LockerNumber"] == locker);

        private static void AssertOpenedNow(LockerServer server, string locker)
        {
            var lastAccessed = (DateTime)Reservation(server, locker)["LastAccessed"];
            // The stored time is brought to UTC, and Duration makes the gap positive whichever
            // side of now it falls on; two minutes leaves room for the run's own length.
            Assert.True((DateTime.UtcNow - lastAccessed.ToUniversalTime()).Duration() < TimeSpan.FromMinutes(2), locker + " opened at " + lastAccessed);
        }

        [Fact]
        public void MyLockers_GroupsByKiosk_RefreshReloads_AndAUserWithNoneSeesTheNoReservationText()
        {
            using var server = new LockerServer();

            var alice = Run.Phone(server, Run.NewPhone(), SignIn + @"
screen
refresh
wait 2000
screen");

            Assert.DoesNotContain("timeout waiting", alice);
            // screens[0] is taken right after sign-in, [1] after the refresh.
            var screens = Screens(alice);
            // Two lockers under the first kiosk, then the second kiosk's heading and its locker,
            // with item numbers running on across groups.
            Assert.Matches(@"-- Central Station Kiosk --\n +item 1: Locker A12 .*\n +item 2: Locker A15 .*\n +-- Harbour Mall Kiosk --\n +item 3: Locker B07 ", screens[0]);
            Assert.Contains("item 3: Locker B07", screens[1]);
            Assert.Equal(2, Regex.Matches(server.Log, "GET /api/locker/reservations -> 200").Count);

            // A user with no reservations, whose sign-in waits for the empty text instead of a
            // locker.
            var carol = Run.Phone(server, Run.NewPhone(), @"
waitfor ""Sign in""
type ""User ID"" carol@example.com
type Password Carol#2024
tap ""Sign in""
waitfor ""No packages available."" 20000
screen");

            Assert.DoesNotContain("timeout waiting", carol);
            Assert.DoesNotContain("item 1:", Screens(carol)[0]);
        }

        [Fact]
        public void BeaconNear_OffersTheUnlock_ItOpensTheLocker_FarOrGone_ItIsNotOffered()
        {
            using var server = new LockerServer();

            var screen = Run.Phone(server, Run.NewPhone(), SignIn + @"
beacon 200 2 1.5
waitfor ""Open locker"" 30000
screen
nobeacon 200 2
tap ""Open locker""
wait 1500
screen
beacon 200 2 8
wait 4000
screen
beacon 200 2 1.5
waitfor ""Open locker"" 30000
nobeacon 200 2
wait 4000
screen
wait 10000
screen");

            Assert.DoesNotContain("timeout waiting", screen);
            // Five screens: near, after opening, far, just after the beacon is gone, and ten
            // seconds later.
            var screens = Screens(screen);
            // Near: B07's unlock shows, and the colour is green.
            Assert.Contains("box: #FF72BF44", screens[0]);
            Assert.Matches(@"Locker B07 .*\n +button \d+: Open locker", screens[0]);
            // Opened: the server recorded it, and the list shows it opened with the unlock hidden.
            Assert.Contains("[locker] Harbour Mall Kiosk locker B07 opened for reservation (alice@example.com)", server.Log);
            // The tap came after the beacon was removed, so the unlock was still on screen within
            // the exit threshold.
            Assert.Contains("POST /api/locker/open -> 200", server.Log);
            AssertOpenedNow(server, "B07");
            Assert.Matches(@"Last accessed \d", Line(screens[1], "B07"));
            Assert.DoesNotContain("Open locker", screens[1]);
            // 8 m: red, no unlock.
            Assert.Contains("box: #FFFF0000", screens[2]);
            Assert.DoesNotContain("Open locker", screens[2]);
            // Gone: the unlock stays within the exit threshold, then goes.
            Assert.Contains("Open locker", screens[3]);
            Assert.DoesNotContain("Open locker", screens[4]);
        }

        [Fact]
        public void BluetoothOff_TheUnlockIsNotOffered()
        {
            using var server = new LockerServer();

            var screen = Run.Phone(server, Run.NewPhone(), SignIn + @"
beacon 200 2 1.5
waitfor ""Open locker"" 30000
bluetooth off
wait 4000
screen");

            Assert.DoesNotContain("timeout waiting", screen);
            // Four seconds after Bluetooth goes off, the unlock the near beacon brought must be
            // gone.
            Assert.DoesNotContain("Open locker", Screens(screen)[0]);
        }

        [Fact]
        public void BluetoothOffWhenTheListLoads_RangingStartsOnceItIsOnAndTheListReloads()
        {
            using var server = new LockerServer();

            // Bluetooth is off when the app starts; after it is turned on, the detail visit and
            // the refresh let the list load again before the beacon appears.
            var screen = Run.Phone(server, Run.NewPhone(), "bluetooth off\n" + SignIn + @"
bluetooth on
select ""Locker A15""
waitfor Back
tap Back
wait 1000
refresh
wait 2000
beacon 200 2 1.5
waitfor ""Open locker"" 30000
screen");

            Assert.DoesNotContain("timeout waiting", screen);
            Assert.Matches(@"Locker B07 .*\n +button \d+: Open locker", Screens(screen)[0]);
        }

        [Fact]
        public void ReservationDetail_OpensTheSelectedLocker_TheListShowsItOpened_AndRangingStopsWhenTheListIsLeft()
        {
            using var server = new LockerServer();

            var screen = Run.Phone(server, Run.NewPhone(), SignIn + @"
select ""Locker A15""
waitfor Back
beacon 100 1 1.5
waitfor ""Open locker A15"" 30000
screen
nobeacon 100 1
tap ""Open locker A15""
wait 1500
screen
tap Back
wait 1000
screen
tap ""My access""
tap Close
beacon 200 2 1.5
wait 4000
screen");

            Assert.DoesNotContain("timeout waiting", screen);
            // screens[0] is the detail page with the beacon near, [1] the detail after the
            // opening, [2] the list after Back, and [3] the list after the access page was opened
            // and closed with the other beacon near.
            var screens = Screens(screen);
            // The detail page: every reservation, A15 the current one; ranging goes on under it.
            Assert.Contains("button 1: Back", screens[0]);
            Assert.Matches(@"item 2 \*: Central Station Kiosk \| Locker A15 ", screens[0]);
            Assert.Contains("Harbour Mall Kiosk | Locker B07", screens[0]);
            Assert.Contains("[locker] Central Station Kiosk locker A15 opened for reservation (alice@example.com)", server.Log);
            AssertOpenedNow(server, "A15");
            Assert.DoesNotContain("Open locker A15", screens[1]);
            // Back on the list, A15 shows opened now.
            Assert.Contains("toolbar 1: My access", screens[2]);
            // A15's time on the detail page before the opening differs from the list's afterwards,
            // while the detail page after the opening already shows the time the list now has.
            Assert.NotEqual(LastAccessed(screens[0], "A15"), LastAccessed(screens[2], "A15"));
            Assert.Equal(LastAccessed(screens[1], "A15"), LastAccessed(screens[2], "A15"));
            // The list left for my access: ranging stopped, so B07's beacon brings no unlock.
            Assert.Contains("item 3: Locker B07", screens[3]);
            Assert.DoesNotMatch(@"Locker B07 .*\n +button", screens[3]);
        }

        [Fact]
        public void MyAccess_ShowsTheAccessCodeAndAQrCodeOfIt_AndCloses()
        {
            using var server = new LockerServer();

            var screen = Run.Phone(server, Run.NewPhone(), SignIn + @"
tap ""My access""
waitfor ""My access code""
screen
tap Close
wait 1000
screen");

            Assert.DoesNotContain("timeout waiting", screen);
            var screens = Screens(screen);
            // The expected code comes from the server's stored user, not from the screen.
            var code = (string)((JArray)JObject.Parse(server.State())["Users"]).Single(u => (string)u["Email"] == "alice@example.com")["LockerAccessCode"];
            Assert.Contains("\n  " + code + "\n", screens[0]);
            // The screen prints the image's size and the path of the PNG written for it; group 1
            // is that path.
            var png = Regex.Match(screens[0], @"image: \d+ bytes \((.+\.png)\)").Groups[1].Value;
            Assert.Equal(code, DecodeQr(File.ReadAllBytes(png)));
            Assert.Contains("== My lockers ==", screens[1]);
        }

        /// <summary>Reads the QR code in a PNG as the bitmap stand-in writes it (8-bit RGBA, rows unfiltered).</summary>
        private static string DecodeQr(byte[] png)
        {
            int width = 0, height = 0;
            var idat = new MemoryStream();
            // Chunks start after the 8-byte signature; each is a 4-byte big-endian length, a
            // 4-byte type, the data and a 4-byte CRC, hence 12 plus the length per step.
            for (var at = 8; at < png.Length;)
            {
                var length = png[at] << 24 | png[at + 1] << 16 | png[at + 2] << 8 | png[at + 3];
                var type = System.Text.Encoding.ASCII.GetString(png, at + 4, 4);
                if (type == "IHDR")
                {
                    width = png[at + 8] << 24 | png[at + 9] << 16 | png[at + 10] << 8 | png[at + 11];
                    height = png[at + 12] << 24 | png[at + 13] << 16 | png[at + 14] << 8 | png[at + 15];
                    // Bit depth 8 and colour type 6 (RGBA) is the only layout the row copy below
                    // handles.
                    Assert.Equal(new byte[] { 8, 6 }, png.Skip(at + 16).Take(2).ToArray());
                }
                else if (type == "IDAT")
                    idat.Write(png, at + 8, length);
                at += 12 + length;
            }
            var raw = new MemoryStream();
            // The joined IDAT data forms one zlib stream, hence ZLibStream rather than a raw
            // deflate reader.
            using (var z = new ZLibStream(new MemoryStream(idat.ToArray()), CompressionMode.Decompress))
                z.CopyTo(raw);
            var rows = raw.ToArray();
            var rgba = new byte[width * height * 4];
            // Each row is one filter byte followed by width*4 bytes, so width 25 gives a stride of
            // 101; only filter 0 is accepted, which lets the bytes be copied unchanged.
            for (var y = 0; y < height; y++)
            {
                Assert.Equal(0, rows[y * (1 + width * 4)]);
                Array.Copy(rows, y * (1 + width * 4) + 1, rgba, y * width * 4, width * 4);
            }
            var source = new RGBLuminanceSource(rgba, width, height, RGBLuminanceSource.BitmapFormat.RGBA32);
            // Yields null when no QR code is found, which then fails the equality check.
            return new BarcodeReaderGeneric().Decode(source)?.Text;
        }
    }
}
