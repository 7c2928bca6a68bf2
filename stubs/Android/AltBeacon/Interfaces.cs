// Stand-in for the AltBeacon Java library (org.altbeacon.beacon), compiled into 001's assembly:
// the consumer and notifier interfaces, the beacon parser, and the type-only interfaces Beacon.cs
// names (data notifier, data factory, distance calculator).
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Org.Altbeacon.Beacon
{
    /// <summary>What binds to the beacon service (the app's main activity).</summary>
    public interface IBeaconConsumer : IJavaObject
    {
        void OnBeaconServiceConnect();
    }

    public interface IRangeNotifier : IJavaObject, IJavaPeerable
    {
        void DidRangeBeaconsInRegion(ICollection<Beacon> beacons, Region region);
    }

    /// <summary>State values: 1 inside, 0 outside.</summary>
    public interface IMonitorNotifier : IJavaObject, IJavaPeerable
    {
        void DidEnterRegion(Region region);
        void DidExitRegion(Region region);
        void DidDetermineStateForRegion(int state, Region region);
    }

    public interface IBeaconDataNotifier : IJavaObject
    {
    }

    /// <summary>Describes a beacon advertisement layout; the phone's beacons are iBeacons (matching code 0215).</summary>
    public class BeaconParser : Java.Lang.Object
    {
        public string Layout { get; private set; }

        public BeaconParser SetBeaconLayout(string beaconLayout)
        {
            Layout = beaconLayout;
            return this;
        }

        internal bool MatchesIBeacon => Layout != null && Layout.Replace(" ", "").Contains("m:2-3=0215");
    }
}

namespace Org.Altbeacon.Beacon.Client
{
    public interface IBeaconDataFactory : IJavaObject
    {
    }
}

namespace Org.Altbeacon.Beacon.Distance
{
    public interface IDistanceCalculator : IJavaObject
    {
    }
}
