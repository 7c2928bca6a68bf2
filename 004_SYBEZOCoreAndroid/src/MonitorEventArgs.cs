/*
 * Event data that carries a beacon region and an integer state.
 */
using System;
using Java.Lang;

namespace SYBEZO.Core.Android
{
    public class MonitorEventArgs : EventArgs
    {
		public Org.Altbeacon.Beacon.Region Region { get; set; }

        public int State { get; set; }
    }
}
