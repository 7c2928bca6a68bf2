using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Composition;
using System.Composition.Hosting;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Org.Altbeacon.Beacon;
using Phone;
using Plugin.CurrentActivity;
using SYBEZO.Core.Android;
using SYBEZO.Core.Android.Configuration;
using SYBEZO.Core.Android.Helpers;
using SYBEZO.Core.Android.Services;
using SYBEZO.Core.Configuration;
using Xunit;
using JavaTimeZone = Java.Util.TimeZone;

namespace DayLocker.Tests
{
    /// <summary>The app's main activity as the beacon service sees it.</summary>
    public class TestActivity : Activity, IBeaconConsumer
    {
        /// <summary>
        /// Left empty, because the tests only need the activity to be an IBeaconConsumer; what they
        /// check are the connector's own callbacks and the binding on this instance.
        /// </summary>
        public void OnBeaconServiceConnect()
        {
        }
    }

    /// <summary>
    /// 004 on the phone stand-in: preferences, configuration asset, beacon ranging and permissions.
    /// </summary>
    [Collection("Phone")]
    public class AndroidPhoneTests : IDisposable
    {
        /// <summary>
        /// The region UUID given to the connector and to FakeAppSetup; a beacon only counts when it
        /// carries this UUID.
        /// </summary>
        private const string Uuid = "2f234454-cf6d-4a0f-adf2-f4911ba9ffa6";
        /// <summary>
        /// Upper bound for each wait on a callback; a take that times out returns false and fails
        /// its assertion.
        /// </summary>
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

        /// <summary>
        /// Unique per instance through the GUID, and xUnit builds a new instance for each test, so
        /// no test sees another's preferences or config file.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "daylocker-tests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Captured before the constructor replaces DataFolder, so that Dispose can put the
        /// previous folder back.
        /// </summary>
        private readonly string _dataFolder = PhoneState.DataFolder;
        private readonly TestActivity _activity = new TestActivity();

        public AndroidPhoneTests()
        {
            Directory.CreateDirectory(_folder);
            // Preferences and caches written by the code under test land in the empty folder,
            // which is why the first preference test can expect defaults.
            PhoneState.DataFolder = _folder;
            // No assets folder at first; the configuration test relies on this for its first null
            // BaseUrl.
            PhoneState.AssetsFolder = null;
            PhoneState.LocationGranted = true;
            PhoneState.Bluetooth = true;
            PhoneState.Toasts.Clear();
            PhoneState.Dialogs.Clear();
            // Cleared under the list's lock, the same lock the tests take when they change the
            // beacons in the air.
            lock (PhoneState.BeaconsInAir) PhoneState.BeaconsInAir.Clear();
            // Makes the test activity the current one, and the permission test later checks the
            // beacon binding against this instance.
            CrossCurrentActivity.Current.Activity = _activity;
        }

        public void Dispose()
        {
            // Clears the beacons first so that none left by a test stays in the air for the next
            // one.
            lock (PhoneState.BeaconsInAir) PhoneState.BeaconsInAir.Clear();
            PhoneState.DataFolder = _dataFolder;
            PhoneState.AssetsFolder = null;
            PhoneState.LocationGranted = true;
            PhoneState.Bluetooth = true;
            // Recursive delete removes the preferences, config.json and any cache files the test
            // wrote.
            Directory.Delete(_folder, true);
        }

        private PermissionHelpers NewPermissionHelpers()
        {
            // The app setup carries the tests' region UUID and the id "DayLocker".
            return new PermissionHelpers { AppSetup = new FakeAppSetup { iBeaconHardwareDeviceUUID = Uuid, iBeaconId = "DayLocker" } };
        }

        [Fact]
        public void UserPreference_DefaultsThenKeepsItsValuesInThePreferencesFile()
        {
            // The preferences file does not exist yet in the fresh folder, so every value read
            // here is a default.
            var pref = new UserPreference();
            Assert.True(pref.PushNotificationEnabled);
            Assert.True(pref.SmsNotificationHasValue);
            Assert.False(pref.IsSubscribedForMobileApp);
            Assert.Equal(string.Empty, pref.AuthToken);
            Assert.Equal(string.Empty, pref.PushRegistrationId);
            Assert.Equal(0, pref.OrganisationCategory);

            // Each setter writes through to the file, which is why a second instance reads the new
            // values back.
            pref.PushNotificationEnabled = false;
            pref.AuthToken = "token";
            pref.PushRegistrationId = "reg-1";
            pref.OrganisationCategory = 3;
            pref.IsSubscribedForMobileApp = true;

            var again = new UserPreference();
            Assert.False(again.PushNotificationEnabled);
            Assert.Equal("token", again.AuthToken);
            Assert.Equal("reg-1", again.PushRegistrationId);
            Assert.Equal(3, again.OrganisationCategory);
            Assert.True(again.IsSubscribedForMobileApp);

            // The file and keys 006 reads directly.
            var file = Application.Context.GetSharedPreferences("RunningAssistant.preferences", FileCreationMode.Private);
            // Some keys differ from the property names: PushRegistrationId is stored as
            // "AzureRegistrationID" and PushNotificationEnabled as "PushNotificationsEnabled".
            Assert.Equal("token", file.GetString("AuthToken", null));
            Assert.Equal("reg-1", file.GetString("AzureRegistrationID", null));
            // The default passed is true, so a false result can only come from the stored value.
            Assert.False(file.GetBoolean("PushNotificationsEnabled", true));

            // After setting null, a new instance reads string.Empty, the same as the default.
            again.AuthToken = null;
            Assert.Equal(string.Empty, new UserPreference().AuthToken);
        }

        [Fact]
        public async Task ConfigurationManager_ReadsTheConfigAssetThroughTheExportedFactory()
        {
            // A System.Composition container built from just the manager and the Android stream
            // provider factory, so the manager receives the factory by import.
            var manager = new ContainerConfiguration()
                .WithParts(typeof(ConfigurationManager), typeof(AndroidConfigurationStreamProviderFactory))
                .CreateContainer()
                .GetExport<IConfigurationManager>();

            // With no assets folder, the manager gives a configuration whose BaseUrl is null
            // rather than throwing.
            Assert.Null((await manager.GetAsync(CancellationToken.None)).BaseUrl);

            PhoneState.AssetsFolder = _folder;
            // An assets folder that has no config.json also gives a null BaseUrl.
            Assert.Null((await manager.GetAsync(CancellationToken.None)).BaseUrl);

            File.WriteAllText(Path.Combine(_folder, "config.json"), "{\"BaseUrl\":\"http://127.0.0.1:5080/api/\"}");
            // This third call sees the file written just before it, so an earlier missing-file
            // result is not kept between calls.
            Assert.Equal("http://127.0.0.1:5080/api/", (await manager.GetAsync(CancellationToken.None)).BaseUrl);
        }

        [Fact]
        public void BeaconConnector_RangesBeaconsOfItsRegionAndReportsAnEmptyPass()
        {
            // Each update is copied into value tuples so that whole lists can be compared by
            // value.
            var updates = new BlockingCollection<List<(string Uuid, string Major, string Minor, double Distance)>>();
            var exits = new BlockingCollection<bool>();
            var near = new BeaconInAir { Uuid = Uuid, Major = "1", Minor = "2", Distance = 1.5 };
            lock (PhoneState.BeaconsInAir)
            {
                PhoneState.BeaconsInAir.Add(near);
                // This beacon is closer, at 0.5, but its random UUID lies outside the region, so
                // no update may include it.
                PhoneState.BeaconsInAir.Add(new BeaconInAir { Uuid = Guid.NewGuid().ToString(), Major = "1", Minor = "2", Distance = 0.5 });
            }

            var connector = new BeaconConnector();
            connector.UpdatedRange = list => updates.Add(list.Select(b => (b.Uuid, b.Major, b.Minor, b.Distance)).ToList());
            connector.ExitedRange = () => exits.Add(true);
            try
            {
                connector.InitBeaconConnector(Uuid, "DayLocker");
                connector.StartRanging();
                Assert.True(connector.IsRanging);

                Assert.True(updates.TryTake(out var first, Wait));
                // Only the region's beacon is reported, with its major, minor and distance.
                Assert.Equal(new[] { (Uuid, "1", "2", 1.5) }, first);

                lock (PhoneState.BeaconsInAir) near.Distance = 0.4;
                List<(string Uuid, string Major, string Minor, double Distance)> next;
                // Updates keep arriving, so some still carrying 1.5 may be queued; the loop drains
                // them until one shows 0.4.
                do
                    Assert.True(updates.TryTake(out next, Wait));
                while (next[0].Distance != 0.4);
                // The beacon outside the region is still absent after the change.
                Assert.Single(next);

                // An empty air gives a pass with no beacon, which must call ExitedRange.
                lock (PhoneState.BeaconsInAir) PhoneState.BeaconsInAir.Clear();
                Assert.True(exits.TryTake(out _, Wait));
            }
            finally
            {
                // Runs even when an assertion fails, so ranging never keeps going into later
                // tests.
                connector.StopRanging();
                connector.OnDestroy();
            }
            // IsRanging follows the stop rather than staying set.
            Assert.False(connector.IsRanging);
        }

        [Fact]
        public void BeaconConnector_MonitorsTheRegionAgainAfterAStop_AndAFailedStartIsNotMonitoring()
        {
            var entered = new BlockingCollection<string>();
            var connector = new BeaconConnector();
            connector.EnteredRegion = id => entered.Add(id);
            connector.InitBeaconConnector(Uuid, "DayLocker");

            // Start, stop and start again: a second start after a stop must still leave the
            // connector monitoring.
            connector.StartMonitoring();
            connector.StopMonitoring();
            connector.StartMonitoring();
            Assert.True(connector.IsMonitoring);
            // The beacon appears only after monitoring has started, so its arrival is what raises
            // EnteredRegion.
            lock (PhoneState.BeaconsInAir) PhoneState.BeaconsInAir.Add(new BeaconInAir { Uuid = Uuid, Major = "1", Minor = "2", Distance = 1.5 });
            Assert.True(entered.TryTake(out var region, Wait));
            // The region reported is the id given to InitBeaconConnector.
            Assert.Equal("DayLocker", region);

            // Unbound from the beacon service, the region can't be monitored.
            connector.StopMonitoring();
            connector.OnDestroy();
            connector.StartMonitoring();
            Assert.False(connector.IsMonitoring);
        }

        [Fact]
        public void PermissionHelpers_InitialisesTheConnectorAndCallsBackWhenGranted()
        {
            var connector = new BeaconConnector();
            var called = false;

            // Location is granted here, and the callback is checked right after the call without
            // waiting, so it has run by the time the call returns.
            NewPermissionHelpers().CheckAndReqisterIBeacon(connector, () => called = true);

            Assert.True(called);
            Assert.True(connector.IsIBeaconServiceConntected);
            // The manager instance for the test activity is bound to that same activity.
            Assert.True(BeaconManager.GetInstanceForApplication(_activity).IsBound(_activity));
            // A granted permission produces no toast.
            Assert.Empty(PhoneState.Toasts);
            connector.OnDestroy();
        }

        [Fact]
        public void PermissionHelpers_ToastsWhenLocationIsRefusedAndAsked()
        {
            PhoneState.LocationGranted = false;
            var connector = new BeaconConnector();
            var called = false;

            // With the third argument false, a refused permission shows no toast.
            NewPermissionHelpers().CheckAndReqisterIBeacon(connector, () => called = true, false);
            Assert.Empty(PhoneState.Toasts);

            NewPermissionHelpers().CheckAndReqisterIBeacon(connector, () => called = true);
            // With the third argument left at its default, the refusal shows exactly one toast.
            Assert.Contains("Location Services is not enabled", Assert.Single(PhoneState.Toasts));
            Assert.False(called);
            // The callback is not run and the connector does not connect while location is
            // refused.
            Assert.False(connector.IsIBeaconServiceConntected);
        }

        [Fact]
        public async Task PermissionHelpers_AsksForLocationOnlyWhenNotGranted()
        {
            var helpers = NewPermissionHelpers();
            // Location is granted, so the task completes without showing a dialog.
            await helpers.DisplayLocationPermissionWhenUnknown();
            Assert.Empty(PhoneState.Dialogs);

            PhoneState.LocationGranted = false;
            var asking = helpers.DisplayLocationPermissionWhenUnknown();
            // The returned task stays pending while the dialog is open.
            Assert.False(asking.IsCompleted);
            Assert.Single(PhoneState.Dialogs);

            // Answering the top dialog with button 0 completes the task, and after that
            // LocationGranted reads true.
            PhoneState.Press(0);
            await asking;
            Assert.True(PhoneState.LocationGranted);
        }
    }

    /// <summary>DateTimeExtensions and PlatformService's time-zone conversion.</summary>
    public class AndroidDateTimeTests
    {
        [Fact]
        public void DateTimeExtensions_ConvertBetweenDateTimeAndJavaDate()
        {
            var utc = new DateTime(1970, 1, 1, 0, 0, 1, DateTimeKind.Utc);
            // One second after the Unix epoch gives a Java date whose Time is 1000 milliseconds.
            Assert.Equal(1000, utc.ToNativeDate().Time);

            var back = new DateTime(2024, 7, 1, 12, 0, 0, DateTimeKind.Utc).ToNativeDate().ToDateTime();
            // DateTime equality compares ticks and ignores Kind, which is why Kind is checked on
            // its own below.
            Assert.Equal(new DateTime(2024, 7, 1, 12, 0, 0), back);
            Assert.Equal(DateTimeKind.Utc, back.Kind);
        }

        [Theory]
        [InlineData("Europe/Paris", 2024, 7, 1, 14)]      // CEST, +2 h
        [InlineData("Europe/Paris", 2024, 1, 15, 13)]     // CET, +1 h
        [InlineData("America/New_York", 2024, 1, 15, 7)]  // EST, -5 h
        public void ConvertTimeZone_ShiftsByTheZonesOffsetAtThatDate(string zone, int year, int month, int day, int hour)
        {
            // Noon UTC on the given date; for example, Paris on 1 July becomes 14:00 because of
            // its +2 h offset on that date.
            var date = new DateTime(year, month, day, 12, 0, 0, DateTimeKind.Utc).ToNativeDate();

            // Converts from UTC into the zone given by the test data.
            var shifted = date.ConvertTimeZone(JavaTimeZone.GetTimeZone("UTC"), JavaTimeZone.GetTimeZone(zone)).ToDateTime();

            // The expected value has an unspecified Kind, and only the wall time is compared.
            Assert.Equal(new DateTime(year, month, day, hour, 0, 0), shifted);
        }

        [Fact]
        public void ConvertUtcToLocalTime_GivesTheDeviceWallClock()
        {
            var utc = new DateTime(2024, 1, 15, 12, 0, 0, DateTimeKind.Utc);
            // Null for both dependencies is enough for the time-zone conversion.
            var service = new PlatformService(null, null);

            var local = service.ConvertUtcToLocalTime(utc);

            // Compares against .NET's own conversion to the machine's local zone, so the test
            // holds whatever time zone the machine uses; comparing Ticks ignores Kind.
            Assert.Equal(TimeZoneInfo.ConvertTimeFromUtc(utc, TimeZoneInfo.Local).Ticks, local.Ticks);
        }
    }
}
