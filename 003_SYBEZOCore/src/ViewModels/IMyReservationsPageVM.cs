/*
 * Drives the reservations page with paged loading, an optional loading indicator, a Bluetooth
 * check, iBeacon range and exit callbacks, and registration, start and stop of ranging. It can
 * mark a locker opened by its number, and it has a settable flag showing that a detail page is
 * opening.
 */
using Prism.Navigation;
using System.Collections.Generic;
using System.Threading.Tasks;
using SYBEZO.Core.Models;

namespace SYBEZO.Core.ViewModels
{
    public interface IMyReservationsPageVM
    {
        void InitVM();
        Task LoadReservations(bool showLoading = true, int page=1);
        bool IsBluetoothEnabled();
        int _iBeaconExitThreshold { get; }
        void OnNavigatedTo(INavigationParameters parameters);
        void IBeacon_OnUpdatedRange(List<SharedBeacon> beacons);
        void IBeacon_OnExitedRange();
        void CheckAndReqisterIBeacon();       
        void StartRangingBeacon();
        void StopRangingBeacon();
        void OnAppearing();
        void OnDisappearing();
        void UpdateLockerStatusAsOpened(string lockerNumber);
        bool IsDetailPageOpening { get; set; }



    }
}
