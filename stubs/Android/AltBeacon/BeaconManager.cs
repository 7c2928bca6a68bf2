// Stand-in for the AltBeacon Java library (org.altbeacon.beacon), compiled into 001's assembly:
// BeaconManager and its scanner. While a consumer is bound and regions are ranged or monitored, a
// timer runs one scan cycle per scan + between-scan period of the current mode. Each cycle reads
// the beacons the phone has in the air (none while Bluetooth is off or location is not granted,
// and only once an iBeacon parser is set), gives every range notifier the beacons matching each
// ranged region (possibly none), and tells monitor notifiers when a monitored region's matching
// set turns non-empty (enter, state 1) or empty (exit, state 0). Callbacks run on the main thread.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Phone;

namespace Org.Altbeacon.Beacon
{
    public class BeaconManager : Java.Lang.Object
    {
        private static BeaconManager instance;

        private readonly object gate = new object();
        private readonly ParserList parsers = new ParserList();
        private readonly List<IBeaconConsumer> consumers = new List<IBeaconConsumer>();
        private readonly List<IRangeNotifier> rangeNotifiers = new List<IRangeNotifier>();
        private readonly List<IMonitorNotifier> monitorNotifiers = new List<IMonitorNotifier>();
        private readonly List<Region> rangedRegions = new List<Region>();
        private readonly Dictionary<Region, bool> monitoredRegions = new Dictionary<Region, bool>();
        private Timer timer;

        private BeaconManager(Context context)
        {
        }

        public static BeaconManager GetInstanceForApplication(Context context)
        {
            lock (typeof(BeaconManager))
                return instance ?? (instance = new BeaconManager(context));
        }

        public IList<BeaconParser> BeaconParsers => parsers;

        private bool backgroundMode;

        /// <summary>As the beacon service does, a change of mode applies its scan periods at once.</summary>
        public bool BackgroundMode
        {
            get => backgroundMode;
            set
            {
                lock (gate)
                {
                    backgroundMode = value;
                    timer?.Change(Period, Timeout.Infinite);
                }
            }
        }
        public long ForegroundScanPeriod { get; set; } = 1100;
        public long ForegroundBetweenScanPeriod { get; set; } = 0;
        public long BackgroundScanPeriod { get; set; } = 10000;
        public long BackgroundBetweenScanPeriod { get; set; } = 300000;

        /// <summary>The beacon service is local, so the consumer is told at once that it is connected.</summary>
        public void Bind(IBeaconConsumer consumer)
        {
            lock (gate)
            {
                if (consumers.Contains(consumer))
                    return;
                consumers.Add(consumer);
                Schedule();
            }
            PhoneState.Post(consumer.OnBeaconServiceConnect);
        }

        public bool IsBound(IBeaconConsumer consumer)
        {
            lock (gate) return consumers.Contains(consumer);
        }

        public void Unbind(IBeaconConsumer consumer)
        {
            lock (gate)
            {
                consumers.Remove(consumer);
                Schedule();
            }
        }

        public void AddRangeNotifier(IRangeNotifier notifier)
        {
            lock (gate)
                if (notifier != null && !rangeNotifiers.Contains(notifier))
                    rangeNotifiers.Add(notifier);
        }

        public bool RemoveRangeNotifier(IRangeNotifier notifier)
        {
            lock (gate) return rangeNotifiers.Remove(notifier);
        }

        public void AddMonitorNotifier(IMonitorNotifier notifier)
        {
            lock (gate)
                if (notifier != null && !monitorNotifiers.Contains(notifier))
                    monitorNotifiers.Add(notifier);
        }

        public void StartRangingBeaconsInRegion(Region region)
        {
            lock (gate)
            {
                RequireBound();
                if (!rangedRegions.Contains(region))
                    rangedRegions.Add(region);
                Schedule();
            }
        }

        public void StopRangingBeaconsInRegion(Region region)
        {
            lock (gate)
            {
                rangedRegions.Remove(region);
                Schedule();
            }
        }

        public void StartMonitoringBeaconsInRegion(Region region)
        {
            lock (gate)
            {
                RequireBound();
                if (!monitoredRegions.ContainsKey(region))
                    monitoredRegions[region] = false;
                Schedule();
            }
        }

        public void StopMonitoringBeaconsInRegion(Region region)
        {
            lock (gate)
            {
                monitoredRegions.Remove(region);
                Schedule();
            }
        }

        private void RequireBound()
        {
            if (consumers.Count == 0)
                throw new RemoteException("The BeaconManager is not bound to the service. Call Bind(IBeaconConsumer) first.");
        }

        private long Period => Math.Max(100, BackgroundMode
            ? BackgroundScanPeriod + BackgroundBetweenScanPeriod
            : ForegroundScanPeriod + ForegroundBetweenScanPeriod);

        /// <summary>Starts or stops the scan timer as there is something to scan for. Called under the gate.</summary>
        private void Schedule()
        {
            var needed = consumers.Count > 0 && (rangedRegions.Count > 0 || monitoredRegions.Count > 0);
            if (needed && timer == null)
            {
                timer = new Timer(_ => Cycle(), null, Timeout.Infinite, Timeout.Infinite);
                timer.Change(Period, Timeout.Infinite);
            }
            else if (!needed && timer != null)
            {
                timer.Dispose();
                timer = null;
            }
        }

        private void Cycle()
        {
            try
            {
                Scan();
            }
            catch (Exception e)
            {
                PhoneState.WriteLog("BeaconManager: scan cycle failed: " + e.Message);
            }
            lock (gate)
                timer?.Change(Period, Timeout.Infinite);
        }

        /// <summary>One scan cycle: what is in the air now, handed to the notifiers on the main thread.</summary>
        private void Scan()
        {
            var seen = InAir();
            var deliveries = new List<Action>();
            lock (gate)
            {
                foreach (var region in rangedRegions)
                {
                    ICollection<Beacon> matching = seen.Where(region.Matches).ToList();
                    foreach (var notifier in rangeNotifiers)
                        deliveries.Add(() => notifier.DidRangeBeaconsInRegion(matching, region));
                }
                foreach (var region in monitoredRegions.Keys.ToList())
                {
                    var inside = seen.Any(region.Matches);
                    if (inside == monitoredRegions[region])
                        continue;
                    monitoredRegions[region] = inside;
                    foreach (var notifier in monitorNotifiers)
                    {
                        if (inside)
                            deliveries.Add(() => notifier.DidEnterRegion(region));
                        else
                            deliveries.Add(() => notifier.DidExitRegion(region));
                        deliveries.Add(() => notifier.DidDetermineStateForRegion(inside ? 1 : 0, region));
                    }
                }
            }
            if (deliveries.Count > 0)
                PhoneState.Post(() => deliveries.ForEach(d => d()));
        }

        private List<Beacon> InAir()
        {
            var seen = new List<Beacon>();
            if (!PhoneState.Bluetooth || !PhoneState.LocationGranted || !parsers.Snapshot().Any(p => p.MatchesIBeacon))
                return seen;
            lock (PhoneState.BeaconsInAir)
            {
                foreach (var b in PhoneState.BeaconsInAir)
                {
                    try
                    {
                        seen.Add(new SeenBeacon(Identifier.Parse(b.Uuid), Identifier.Parse(b.Major), Identifier.Parse(b.Minor), b.Distance));
                    }
                    catch (ArgumentException e)
                    {
                        PhoneState.WriteLog("BeaconManager: unreadable beacon: " + e.Message);
                    }
                }
            }
            return seen;
        }

        /// <summary>A beacon heard in one scan cycle.</summary>
        private sealed class SeenBeacon : Beacon
        {
            private readonly Identifier id1, id2, id3;
            private readonly double distance;

            public SeenBeacon(Identifier id1, Identifier id2, Identifier id3, double distance)
                : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                this.id1 = id1;
                this.id2 = id2;
                this.id3 = id3;
                this.distance = distance;
            }

            public override Identifier Id1 => id1;
            public override Identifier Id2 => id2;
            public override Identifier Id3 => id3;
            public override double Distance => distance;
            public override IList<Identifier> Identifiers => new List<Identifier> { id1, id2, id3 };
            public override Identifier GetIdentifier(int i) => Identifiers[i];
            public override string ToString() => "id1: " + id1 + " id2: " + id2 + " id3: " + id3;
        }

        /// <summary>The parser list, safe to read from the scan thread while the app adds to it.</summary>
        private sealed class ParserList : Collection<BeaconParser>
        {
            protected override void InsertItem(int index, BeaconParser item) { lock (this) base.InsertItem(index, item); }
            protected override void SetItem(int index, BeaconParser item) { lock (this) base.SetItem(index, item); }
            protected override void RemoveItem(int index) { lock (this) base.RemoveItem(index); }
            protected override void ClearItems() { lock (this) base.ClearItems(); }
            public BeaconParser[] Snapshot() { lock (this) return this.ToArray(); }
        }
    }
}
