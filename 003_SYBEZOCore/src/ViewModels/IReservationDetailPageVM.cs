/*
 * Holds an observable collection of reservations and the selected reservation, checks and sets the
 * air-unlock status of a reservation and returns a bool, takes iBeacon range and exit callbacks,
 * and exposes its beacon connector along with starting and stopping ranging.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;
using SYBEZO.Core.Models;
using SYBEZO.Core.Interfaces;

namespace SYBEZO.Core.ViewModels
{
    public interface IReservationDetailPageVM
    {
        void InitVM();
        bool IsBluetoothEnabled();
        bool IsBusy { get; set; }
        ObservableCollection<Reservation> ReservationItems { get; set; }
        Reservation SelectedReservation { get; set; }
        bool CheckAndSetAirUnlockStatus(Reservation selectedItem);
        void IBeacon_OnUpdatedRange(List<SharedBeacon> beacons);
        void IBeacon_OnExitedRange();

        IBeaconConnector BeaconConnector { get; }

        void StartRangingBeacon();
        void StopRangingBeacon();
    }
}
