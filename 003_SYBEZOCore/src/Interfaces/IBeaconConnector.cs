/*
 * Describes the platform bridge for iBeacon detection: capability and Bluetooth checks, starting
 * and stopping monitoring and ranging, background mode and teardown. Results come back through
 * settable delegate properties rather than events: region entry and exit pass a string, range
 * updates pass a list of SharedBeacon, and range exit passes nothing.
 */
using System;
using System.Collections.Generic;
using SYBEZO.Core.Models;

namespace SYBEZO.Core.Interfaces
{
    public interface IBeaconConnector
    {
        /// <summary>Initialize the global BeaconConnector instance</summary>
        void InitBeaconConnector(string uuid,string beaconId);
        bool IsIBeaconServiceConntected { get; }
        bool IsMonitoring { get; }
        bool IsRanging { get; }
        Action<string> EnteredRegion { get; set; }
        Action<string> ExitedRegion { get; set; }
        Action<List<SharedBeacon>> UpdatedRange { get; set; }
        Action ExitedRange { get; set; }


        bool IsBluetoothLeSupported();
        bool IsOSVersionSupportBluetoothLE();
        /// <summary>
        /// The bool is the result, and a message is also handed back through the out parameter,
        /// which C# requires the implementation to assign on every return.
        /// </summary>
        bool CheckRequiredServicesEnabled(out string message);
        bool IsBluetoothRequired();
        bool IsBluetoothEnabled();
        void SetBluetoothState(bool enable);
        bool CanStartMonitoring();
        void StartMonitoring();
        void StopMonitoring();
        void StartRanging();
        void StopRanging();
        void SetBackgroundMode(bool isBackground);
        void OnDestroy();



    }
}
