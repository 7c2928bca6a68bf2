using System.Net;
using System.Threading.Tasks;
using Acr.UserDialogs;
using SYBEZO.Core.Helpers;
using SYBEZO.Core.Interfaces;
using SYBEZO.Core.Messages;
using SYBEZO.Core.Models;

namespace SYBEZO.Core.Mvvm
{
    /// <summary>
    /// Base of the view models that open lockers on the server once the user's phone is near the
    /// locker's beacon.
    /// </summary>
    public class BaseRemoteUnlockViewModel : BaseViewModel
    {
        private readonly ILockerService _lockerService;
        private readonly IBeaconConnector _beaconConnector;

        /// <summary>
        /// The push messenger is taken for the subclasses' sake; the base does not use it.
        /// </summary>
        public BaseRemoteUnlockViewModel(ILockerService lockerService,
                                         IBeaconConnector beaconConnector,
                                         IPlatformServiceEx platformService,
                                         INetworkHelpers networkHelpers,
                                         IAppResourceManager appResourceManager,
                                         IAppCore appCore,
                                         IPushNotificationMessenger pushNotificationMessenger)
            : base(platformService)
        {
            _lockerService = lockerService;
            _beaconConnector = beaconConnector;
            NetworkHelpers = networkHelpers;
            AppResourceManager = appResourceManager;
            AppCore = appCore;
        }

        public INetworkHelpers NetworkHelpers { get; }

        public IAppResourceManager AppResourceManager { get; set; }

        public IAppCore AppCore { get; }

        public bool IsBluetoothEnabled()
        {
            return _beaconConnector.IsBluetoothEnabled();
        }

        /// <summary>
        /// The open button shows only for a remotely openable package that the ranging found in
        /// range (IsAirUnlockAvailable) while Bluetooth is on; the message says what is missing.
        /// </summary>
        public bool CheckAndSetAirUnlockStatus(Package selectedItem)
        {
            selectedItem.IsAirUnlockAvailable = selectedItem.CanRemoteOpen && selectedItem.IsAirUnlockAvailable && IsBluetoothEnabled();
            selectedItem.IsAirUnlockVisible = selectedItem.CanRemoteOpen;
            selectedItem.AirUnlockStatusMessage = AirUnlockStatusMessage(selectedItem.IsAirUnlockAvailable);
            return selectedItem.IsAirUnlockAvailable;
        }

        /// <summary>
        /// The same rule for a reservation.
        /// </summary>
        public bool CheckAndSetAirUnlockStatus(Reservation selectedItem)
        {
            selectedItem.IsAirUnlockAvailable = selectedItem.CanRemoteOpen && selectedItem.IsAirUnlockAvailable && IsBluetoothEnabled();
            selectedItem.IsAirUnlockVisible = selectedItem.CanRemoteOpen;
            selectedItem.AirUnlockStatusMessage = AirUnlockStatusMessage(selectedItem.IsAirUnlockAvailable);
            return selectedItem.IsAirUnlockAvailable;
        }

        private string AirUnlockStatusMessage(bool available)
        {
            if (available)
                return string.Empty;
            return AppResourceManager.GetString(IsBluetoothEnabled() ? "MoveCloserToOpen" : "TurnOnBluetoothToOpen");
        }

        /// <summary>
        /// Opens the package's locker; a failure is shown to the user and gives false.
        /// </summary>
        protected async Task<bool> RemoteOpenLocker(Package package, bool showLoading = false)
        {
            if (showLoading)
                UserDialogs.Instance.ShowLoading();
            var response = await _lockerService.RemoteOpen(package.LockerNumber, package.Id, package.iBeaconRangeMajor, package.iBeaconRangeMinor);
            if (showLoading)
                UserDialogs.Instance.HideLoading();
            return CheckRemoteOpen(response);
        }

        protected async Task<bool> RemoteOpenReservationLocker(Reservation reservation)
        {
            UserDialogs.Instance.ShowLoading();
            var response = await _lockerService.RemoteOpenReservationLocker(reservation.KioskId, reservation.LockerNumber, reservation.iBeaconRangeMajor, reservation.iBeaconRangeMinor);
            UserDialogs.Instance.HideLoading();
            return CheckRemoteOpen(response);
        }

        private bool CheckRemoteOpen(IApiResponse<bool> response)
        {
            if (!response.Data)
            {
                var message = AppResourceManager.GetString(response.StatusCode == HttpStatusCode.RequestTimeout ? "RequestTimedOut" : "RemoteOpenErrorMessage");
                UserDialogs.Instance.Alert(message, AppResourceManager.GetString("RemoteOpen"), AppResourceManager.GetString("OK"));
            }
            return response.Data;
        }
    }
}
