/*
 * Turns the library's range callback into the .NET event DidRangeBeaconsInRegionComplete, wrapping
 * the beacons and region in RangeEventArgs; BeaconConnector registers it through AddRangeNotifier
 * and handles the event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;
using Java.Lang;
using Org.Altbeacon.Beacon;

namespace SYBEZO.Core.Android
{
    public class RangeNotifier : Java.Lang.Object, IRangeNotifier, IJavaObject, IDisposable, IJavaPeerable
    {
        public event EventHandler<RangeEventArgs> DidRangeBeaconsInRegionComplete;

        public void DidRangeBeaconsInRegion(ICollection<Beacon> beacons, Region region)
        {
            OnDidRangeBeaconsInRegion(beacons, region);
        }

        void OnDidRangeBeaconsInRegion(ICollection<Beacon> beacons, Region region)
        {
            // With no subscribers, the callback is dropped.
            if (DidRangeBeaconsInRegionComplete != null)
                DidRangeBeaconsInRegionComplete(this, new RangeEventArgs { Beacons = beacons, Region = region });
        }
    }
}
