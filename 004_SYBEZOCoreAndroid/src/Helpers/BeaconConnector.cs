/*
 * Wraps the AltBeacon BeaconManager so it watches one beacon region and passes what it sees to
 * shared code through callback properties. InitBeaconConnector must run first. It builds the
 * manager once, adds the beacon layout, wires the notifier events to this class's handlers,
 * defines the region and binds the current activity. StartMonitoring and StartRanging set scan
 * periods and start the library. Both go through StartMonitoringBeaconsInRegion, whose flag keeps
 * the region from being started twice until StopMonitoring clears it. Range results are merged
 * into a running list for UpdatedRange, and an empty result fires ExitedRange.
 */
using System;
using System.Collections.Generic;
using System.Composition;
using System.Linq;
using System.Threading.Tasks;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Java.Lang;
using Org.Altbeacon.Beacon;
using Plugin.CurrentActivity;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Android.Bluetooth;
using Android.App;
using SYBEZO.Core.Interfaces;
using SYBEZO.Core.Models;

namespace SYBEZO.Core.Android.Helpers
{
    [Export(typeof(IBeaconConnector))]
    [Shared]
    public class BeaconConnector : Java.Lang.Object, IBeaconConnector
    {
        readonly MonitorNotifier _monitorNotifier;
        readonly RangeNotifier _rangeNotifier;
        /// <summary>
        /// Null until InitBeaconConnector runs; it is read through BeaconManagerImpl, which throws
        /// while it is null.
        /// </summary>
        BeaconManager _beaconManager;
        /// <summary>
        /// Every start and stop call uses this one region, which is matched on its first identifier
        /// only.
        /// </summary>
        Region _tagRegion;
        private object _lock = new object();
        /// <summary>
        /// Holds every beacon seen since the first range callback, keyed by uuid, major and minor
        /// strings; entries are updated but never removed.
        /// </summary>
        List<SharedBeacon> sharedBeacons;
        /// <summary>
        /// True once the library has accepted the region start; monitoring and ranging share it,
        /// and only StopMonitoring clears it.
        /// </summary>
        private bool _isStartMonitoringBeaconsInRegion = false;
        public Action<string> EnteredRegion { get; set; }
        public Action<string> ExitedRegion { get; set; }
        /// <summary>
        /// Set as soon as Bind returns, not from a service-connected callback; StartMonitoring,
        /// StartRanging and CanStartMonitoring check it.
        /// </summary>
        public bool IsIBeaconServiceConntected { get; private set; }
        public bool IsMonitoring { get; private set; }
        public bool IsRanging { get; private set; }
        public Action ExitedRange { get; set; }
        public Action<List<SharedBeacon>> UpdatedRange { get; set; }

        public BeaconConnector()
        {
            _monitorNotifier = new MonitorNotifier();
            _rangeNotifier = new RangeNotifier();

            IsMonitoring = false;
            IsRanging = false;
            IsIBeaconServiceConntected = false;
            _isStartMonitoringBeaconsInRegion = false;
        }

        /// <summary>
        /// Every library call goes through here, so any call that reaches a library method before
        /// InitBeaconConnector throws; SetBackgroundMode catches that, while StopMonitoring and
        /// OnDestroy let it propagate.
        /// </summary>
        BeaconManager BeaconManagerImpl
        {
            get
            {
                if (_beaconManager == null)
                    throw new System.Exception("SYSTEM ERROR: BeaconConnector -> BeaconManagerImpl not initialized.");

                return _beaconManager;
            }
        }
        /// <summary>
        /// Called only from InitBeaconConnector's null check; each run adds the handlers again, so
        /// a second run would call every handler twice.
        /// </summary>
        private BeaconManager InitializeBeaconManager(string uuid, string beaconId)
        {
            BeaconManager beaconManager = BeaconManager.GetInstanceForApplication(CrossCurrentActivity.Current.Activity);

            var eddystoneP = new BeaconParser();
            // The layout defines three identifier fields at bytes 4-19, 20-21 and 22-23, which
            // OnRangingBeaconsInRegion reads as Id1, Id2 and Id3, plus a power byte at 24.
            eddystoneP.SetBeaconLayout("m:2-3=0215,i:4-19,i:20-21,i:22-23,p:24-24");
            beaconManager.BeaconParsers.Add(eddystoneP);

            _monitorNotifier.EnterRegionComplete += HandleEnterRegionComplete;
            _monitorNotifier.ExitRegionComplete += HandleExitRegionComplete;
            _monitorNotifier.DetermineStateForRegionComplete += DeterminedStateForRegionComplete;
            _rangeNotifier.DidRangeBeaconsInRegionComplete += OnRangingBeaconsInRegion;

            // Only the first identifier is set; the null second and third identifiers match any
            // value, so every beacon with this uuid falls in the region.
            _tagRegion = new Region(beaconId, Identifier.Parse(uuid), null, null);
            beaconManager.BackgroundMode = false;
            // The cast needs the current activity to implement IBeaconConsumer; if it doesn't, the
            // exception propagates and _beaconManager stays null.
            beaconManager.Bind((IBeaconConsumer)CrossCurrentActivity.Current.Activity);
            IsIBeaconServiceConntected = true;

            return beaconManager;
        }

        private void StartMonitoringBeaconsInRegion()
        {
            // Lets StartRanging and StartMonitoring both call this, while the library starts the
            // region only once.
            if (_isStartMonitoringBeaconsInRegion)
                return;

            // Failures are swallowed and leave the flag false, and callers read the flag to learn
            // whether the start worked.
            try
            {
                BeaconManagerImpl.StartMonitoringBeaconsInRegion(_tagRegion);
                _isStartMonitoringBeaconsInRegion = true;
            }
            catch (RemoteException)
            {
            }
            catch (System.Exception)
            {
            }
        }

        public void StartMonitoring()
        {
            if (!IsIBeaconServiceConntected || IsMonitoring)
                return;

            System.Console.WriteLine($"StartMonitoring - Start {DateTime.Now}");
            if (!IsIBeaconServiceConntected || IsMonitoring)
                return;

            // The default is five seconds between scans; on Android N and later, the block below
            // replaces this with a 5000 ms scan followed by a 1000 ms pause.
            BeaconManagerImpl.ForegroundBetweenScanPeriod = 5000;
            BeaconManagerImpl.BackgroundBetweenScanPeriod = 5000;

            BeaconManagerImpl.AddMonitorNotifier(_monitorNotifier);
            StartMonitoringBeaconsInRegion();

            if (Build.VERSION.SdkInt >= BuildVersionCodes.N)
            {
                BeaconManagerImpl.ForegroundScanPeriod = 5000;
                BeaconManagerImpl.ForegroundBetweenScanPeriod = 1000;
            }

            // Monitoring counts as running only once the region start has succeeded, so a failed
            // start is retried by the next StartMonitoring.
            IsMonitoring = _isStartMonitoringBeaconsInRegion;
        }

        public void StopMonitoring()
        {
            System.Console.WriteLine($"StopMonitoring - Start {DateTime.Now}");
            if (IsMonitoring)
            {
                // On N and later, the scan is cut to 1000 ms with no pause, and the thread blocks
                // for 1200 ms (one scan plus 200 ms) before the region stops.
                if (Build.VERSION.SdkInt >= BuildVersionCodes.N)
                {
                    BeaconManagerImpl.ForegroundScanPeriod = 1000;
                    BeaconManagerImpl.ForegroundBetweenScanPeriod = 0;
                    Task.Delay(1200).Wait();
                    BeaconManagerImpl.ForegroundScanPeriod = 1000;
                    BeaconManagerImpl.ForegroundBetweenScanPeriod = 0;
                    BeaconManagerImpl.StopMonitoringBeaconsInRegion(_tagRegion);
                    System.Console.WriteLine($"StopMonitoring - Internal {DateTime.Now}");
                }
                else
                {
                    BeaconManagerImpl.StopMonitoringBeaconsInRegion(_tagRegion);
                }

                IsMonitoring = false;
            }
            else
            {
                // Runs even when IsMonitoring is false, which also stops a region that
                // StartRanging started.
                BeaconManagerImpl.StopMonitoringBeaconsInRegion(_tagRegion);
            }
            // Cleared on every path, so the next StartMonitoring or StartRanging asks the library
            // to start the region again.
            _isStartMonitoringBeaconsInRegion = false;
            System.Console.WriteLine($"StopMonitoring - End {DateTime.Now}");
        }
        public void StartRanging()
        {
            if (!IsIBeaconServiceConntected || IsRanging)
                return;

            // Ranging cycles faster than monitoring: a 200 ms scan every 1.2 s in the foreground,
            // and a 500 ms scan then a 30 s pause in the background.
            BeaconManagerImpl.ForegroundScanPeriod = 200;
            BeaconManagerImpl.ForegroundBetweenScanPeriod = 1000;
            BeaconManagerImpl.BackgroundScanPeriod = 500;
            BeaconManagerImpl.BackgroundBetweenScanPeriod = 30000;

            BeaconManagerImpl.AddRangeNotifier(_rangeNotifier);
            try
            {
                BeaconManagerImpl.StartRangingBeaconsInRegion(_tagRegion);
                IsRanging = true;
            }
            catch (RemoteException)
            {
            }
            catch (System.Exception)
            {
            }

            // A successful range start also starts region monitoring without setting IsMonitoring;
            // the else branch in StopMonitoring is what stops it.
            if (IsRanging)
            {
                StartMonitoringBeaconsInRegion();
            }
        }

        public void StopRanging()
        {
            // Any exception leaves IsRanging true, so a later StopRanging tries again.
            if (IsRanging)
            {
                try
                {
                    BeaconManagerImpl.StopRangingBeaconsInRegion(_tagRegion);
                    BeaconManagerImpl.RemoveRangeNotifier(_rangeNotifier);
                    IsRanging = false;
                }
                catch (System.Exception)
                {
                }
            }
        }

        void DeterminedStateForRegionComplete(object sender, MonitorEventArgs e)
        {
        }

        void HandleEnterRegionComplete(object sender, MonitorEventArgs e)
        {
            // Passes the region's UniqueId, or null when the event carries no region.
            this.EnteredRegion?.Invoke(e.Region?.UniqueId);

            if (e.Region != null && e.Region.Id1 != null)
            {
                var uuid = e.Region.Id1.ToString().ToUpper();
            }
            Console.WriteLine("EnteredRegion");
        }

        void HandleExitRegionComplete(object sender, MonitorEventArgs e)
        {
            this.ExitedRegion?.Invoke(e.Region?.UniqueId);

            if (e.Region != null && e.Region.Id1 != null)
            {
                var uuid = e.Region.Id1.ToString().ToUpper();
            }
            Console.WriteLine("ExitedRegion");
        }

        void OnRangingBeaconsInRegion(object sender, RangeEventArgs e)
        {
            if (sharedBeacons == null)
            {
                sharedBeacons = new List<SharedBeacon>();
            }
            // A non-empty result is merged into the running list: a callback with A, then one with
            // A and B, leaves [A, B] with A's distance refreshed. An empty callback fires
            // ExitedRange and keeps the list.
            if (e.Beacons.Count > 0)
            {
                lock (_lock)
                {
                    foreach (var beacon in e.Beacons)
                    {
                        var uuid = beacon.Id1.ToString();
                        var major = beacon.Id2.ToString();
                        var minor = beacon.Id3.ToString();

                        var b = sharedBeacons.Where(o => o.Uuid.Equals(uuid) && o.Major.Equals(major) && o.Minor.Equals(minor)).FirstOrDefault();
                        if (b == null)
                            sharedBeacons.Add(new SharedBeacon(uuid, major, minor, beacon.Distance));
                        else
                            b.Distance = beacon.Distance;
                    }
                    // UpdatedRange gets the live list itself, inside the lock, and that list
                    // changes on the next callback.
                    UpdatedRange?.Invoke(sharedBeacons);
                }
            }
            else
            {
                ExitedRange?.Invoke();
            }
        }

        public void SetBackgroundMode(bool isBackground)
        {
            try
            {
                // Before initialization, BeaconManagerImpl throws instead of returning null, and
                // the catch turns this call into a no-op.
                if (BeaconManagerImpl != null)
                    BeaconManagerImpl.BackgroundMode = isBackground;
            }
            catch (System.Exception)
            {
            }
        }

        public void OnDestroy()
        {
            if (BeaconManagerImpl != null && BeaconManagerImpl.IsBound((IBeaconConsumer)CrossCurrentActivity.Current.Activity))
            {
                BeaconManagerImpl.Unbind((IBeaconConsumer)CrossCurrentActivity.Current.Activity);
            }
        }

        public bool CanStartMonitoring()
        {
            return IsIBeaconServiceConntected;
        }

        public void InitBeaconConnector(string uuid, string beaconId)
        {
            // Only the first call builds the manager; uuid and beaconId from later calls are
            // ignored.
            if (_beaconManager == null)
            {
                _beaconManager = InitializeBeaconManager(uuid, beaconId);
            }
        }

        public bool IsBluetoothRequired()
        {
            return true;
        }

        public bool IsBluetoothEnabled()
        {
            BluetoothAdapter bluetoothAdapter = BluetoothAdapter.DefaultAdapter;

            return bluetoothAdapter.IsEnabled;
        }

        public void SetBluetoothState(bool enable)
        {
            BluetoothAdapter bluetoothAdapter = BluetoothAdapter.DefaultAdapter;

            if (enable)
            {
                bluetoothAdapter.Enable();
            }
            else
            {
                bluetoothAdapter.Disable();
            }
        }

        public bool IsBluetoothLeSupported()
        {
            return Application.Context.PackageManager.HasSystemFeature(PackageManager.FeatureBluetoothLe);
        }

        public bool IsOSVersionSupportBluetoothLE()
        {
            return (int)Build.VERSION.SdkInt >= 18;
        }

        public bool CheckRequiredServicesEnabled(out string message)
        {
            // Runs the async permission check on the thread pool and blocks on Result, so the
            // caller waits for it.
            Task<PermissionStatus> permissionCheck = Task.Run(async () =>
            {
                return await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Location);
            });

            string bluetoothNotEnabled = "Bluetooth is not enabled.Go to Settings->Bluetooth to enable bluetooth service.";
            string locationNotEnabled = "Location Services is not enabled.Go to Settings->Application manager->Package Lockers->Permissions to enable Location";

            // Location is checked first, so when both are missing only the location message is
            // returned; on success, message is empty.
            if (permissionCheck.Result != PermissionStatus.Granted)
            {
                message = locationNotEnabled;
                return false;
            }

            if (!IsBluetoothEnabled())
            {
                message = bluetoothNotEnabled;
                return false;
            }

            message = "";

            return true;
        }
    }
}
