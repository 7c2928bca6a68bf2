/*
 * Monitor notifier handed to the beacon library: each region callback is wrapped in
 * MonitorEventArgs and raised at once on the matching event.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Java.Lang;
using Org.Altbeacon.Beacon;

namespace SYBEZO.Core.Android
{
    /// <summary>
    /// Turns the AltBeacon monitoring callbacks into .NET events so handlers can subscribe with +=.
    /// </summary>
    public class MonitorNotifier : Java.Lang.Object, IMonitorNotifier, IJavaObject, IDisposable, IJavaPeerable
    {
        public event EventHandler<MonitorEventArgs> EnterRegionComplete;
        public event EventHandler<MonitorEventArgs> ExitRegionComplete;
        public event EventHandler<MonitorEventArgs> DetermineStateForRegionComplete;

        public void DidEnterRegion(Region region)
        {
            // With no subscribers the callback is dropped, and nothing is kept for handlers that
            // subscribe later.
            EnterRegionComplete?.Invoke(this, new MonitorEventArgs { Region = region });
        }

        public void DidExitRegion(Region region)
        {
            ExitRegionComplete?.Invoke(this, new MonitorEventArgs { Region = region });
        }

        public void DidDetermineStateForRegion(int state, Region region)
        {
            // Only this event fills State, passing the library's value through unchanged. The
            // enter and exit events leave State at its default.
            DetermineStateForRegionComplete?.Invoke(this, new MonitorEventArgs { Region = region, State = state });
        }
    }
}
