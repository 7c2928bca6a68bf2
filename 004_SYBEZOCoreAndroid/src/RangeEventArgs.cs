/*
 * Event data that pairs a region with the beacons one range callback reported for it.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Org.Altbeacon.Beacon;

namespace SYBEZO.Core.Android
{
    public class RangeEventArgs : EventArgs
    {
        public Region Region { get; set; }

        public ICollection<Beacon> Beacons { get; set; }
    }
}
