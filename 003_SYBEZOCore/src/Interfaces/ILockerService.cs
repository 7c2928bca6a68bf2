/*
 * Requests that a locker open remotely, either for a package or for a reservation at a kiosk, with
 * the iBeacon major and minor values passed as strings. It also lists reservations in pages, by
 * default page 1 of 25.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SYBEZO.Core.Models;

namespace SYBEZO.Core.Interfaces
{
    public interface ILockerService
    {
        Task<IApiResponse<bool>> RemoteOpen(string lockerNumber, Guid packageId, string ibeaconMajor, string ibeaconMinor, bool isRetry = false);
        Task<IApiResponse<bool>> RemoteOpenReservationLocker(string kioskId, string lockerNumber, string ibeaconMajor, string ibeaconMinor, bool isRetry = false);
        Task<IApiResponse<IList<Reservation>>> GetReservationLockers(int page = 1, int pageSize = 25, bool isRetry = false);
    }
}
