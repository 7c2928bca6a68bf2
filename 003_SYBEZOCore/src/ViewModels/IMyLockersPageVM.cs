/*
 * Drives the lockers page: paged loading with an optional loading indicator, a Bluetooth check,
 * iBeacon range and exit callbacks, beacon registration and stopping of ranging, and hooks for the
 * page appearing and disappearing; _iBeaconExitThreshold can only be read.
 */
using Prism.Navigation;
using System.Collections.Generic;
using System.Threading.Tasks;
using SYBEZO.Core.Models;

namespace SYBEZO.Core.ViewModels
{
    public interface IMyLockersPageVM
    {
        void InitVM();
        Task LoadLockers(bool showLoading = true, int page=1);
        bool IsBluetoothEnabled();
        int _iBeaconExitThreshold { get; }
        void OnNavigatedTo(INavigationParameters parameters);
        void IBeacon_OnUpdatedRange(List<SharedBeacon> beacons);
        void IBeacon_OnExitedRange();
        void CheckAndReqisterIBeacon();       
        void StopRangingBeacon();
        void OnAppearing();
        void OnDisappearing();
    }
}
