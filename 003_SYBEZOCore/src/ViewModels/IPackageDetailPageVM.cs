/*
 * Holds an observable collection of packages and the selected package, checks and sets the
 * air-unlock status of a package and returns a bool, takes iBeacon range and exit callbacks, and
 * exposes its beacon connector along with starting and stopping ranging.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;
using SYBEZO.Core.Models;
using SYBEZO.Core.Interfaces;

namespace SYBEZO.Core.ViewModels
{
    public interface IPackageDetailPageVM
    {
        void InitVM();
        bool IsBluetoothEnabled();
        bool IsBusy { get; set; }
        ObservableCollection<Package> PackageItems { get; set; }
        Package SelectedPackage { get; set; }
        bool CheckAndSetAirUnlockStatus(Package selectedItem);
        void IBeacon_OnUpdatedRange(List<SharedBeacon> beacons);
        void IBeacon_OnExitedRange();

        IBeaconConnector BeaconConnector { get; }

        void StartRangingBeacon();
        void StopRangingBeacon();
    }
}
