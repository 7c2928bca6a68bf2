using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Composition;
using System.Linq;
using System.Windows.Input;
using Acr.UserDialogs;
using Calmeno.Library.Composition;
using Prism.Commands;
using Prism.Navigation;
using SYBEZO.Core.Helpers;
using SYBEZO.Core.Interfaces;
using SYBEZO.Core.Messages;
using SYBEZO.Core.Models;
using SYBEZO.Core.Mvvm;
using Xamarin.Forms;

namespace SYBEZO.Core.ViewModels
{
    /// <summary>
    /// The reservations of the list page, one after another, each with its open button. Shared, so
    /// the list page's import and the page are the same instance and the list page can start and
    /// stop its beacon handlers.
    /// </summary>
    [ExportViewModel(nameof(ReservationDetailPageVM))]
    [Export(typeof(IReservationDetailPageVM))]
    [Shared]
    public class ReservationDetailPageVM : BaseRemoteUnlockViewModel, IReservationDetailPageVM
    {
        #region Private Member

        private MyReservationsPageVM _parent = null;

        private readonly IAppSetupEx _appSetup;
        private readonly float _beaconRangeDistance;
        private DateTime lastEnterTime = DateTime.Now;
        private bool _isStartedRanging;

        private bool _reservationItemsLoading;
        private ObservableCollection<Reservation> _reservationItems = null;
        private Reservation _selectedReservation = null;

        #endregion

        #region Component

        public IBeaconConnector BeaconConnector { get; }

        private IMetricsService MetricsService { get; set; }

        #endregion

        #region Constructor

        [ImportingConstructor]
        public ReservationDetailPageVM(IAppSetupEx appSetup,
                                       ILockerService lockerService,
                                       IBeaconConnector beaconConnector,
                                       IPlatformServiceEx platformService,
                                       INetworkHelpers networkHelpers,
                                       IAppResourceManager appResourceManager,
                                       IAppCore appCore,
                                       IPushNotificationMessenger pushNotificationMessenger,
                                       IMetricsService metricsService)
            : base(lockerService, beaconConnector, platformService, networkHelpers, appResourceManager, appCore, pushNotificationMessenger)
        {
            _appSetup = appSetup;
            BeaconConnector = beaconConnector;
            MetricsService = metricsService;
            Title = appResourceManager.GetString("MyLockers");

            // The same unlock radius as the list page: the beacon range widened by its delta.
            _beaconRangeDistance = appSetup.iBeaconRange + appSetup.iBeaconRangeDelta;

            InitVM();
        }

        #endregion

        public void InitVM()
        {
            ReservationItems = new ObservableCollection<Reservation>();
        }

        #region Binding Members

        public ObservableCollection<Reservation> ReservationItems
        {
            get { return _reservationItems; }
            // Selections pushed by the list while the collection is replaced are ignored.
            set
            {
                _reservationItemsLoading = true;
                SetProperty(ref _reservationItems, value);
                _reservationItemsLoading = false;
            }
        }

        public Reservation SelectedReservation
        {
            get { return _selectedReservation; }
            set
            {
                if (_reservationItemsLoading)
                    return;

                SetProperty(ref _selectedReservation, value);
            }
        }

        public DelegateCommand<Reservation> OpenLockerCommand
        {
            get
            {
                return new DelegateCommand<Reservation>(async (selectedItem) =>
                {
                    try
                    {
                        // Nothing happens unless the beacon handler found the user near the locker.
                        if (selectedItem != null && selectedItem.IsAirUnlockAvailable)
                        {
                            if (await RemoteOpenReservationLocker(selectedItem))
                            {
                                // This page is updated first, so its button hides even without a
                                // parent.
                                UpdateLockerStatusAsOpened(selectedItem.LockerNumber);

                                _parent?.UpdateLockerStatusAsOpened(selectedItem.LockerNumber);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        string errorTitle = AppResourceManager.GetString("RemoteOpenErrorMessage");
                        string alertTitle = AppResourceManager.GetString("RemoteOpen");
                        string ok = AppResourceManager.GetString("OK");
                        UserDialogs.Instance.Alert(errorTitle, alertTitle, ok);
                        MetricsService.TrackEvent($"ReservationDetail RemoteOpen Exception in {e.Message}");
                    }
                });
            }
        }

        public ICommand BackCommand
        {
            get
            {
                return new Command(async () =>
                {
                    await NavigationManager.GoToAsync("..");
                });
            }
        }

        public int _iBeaconExitThreshold
        {
            get { return _appSetup.iBeaconExitThreshold; }
        }

        #endregion

        #region Navigation

        /// <summary>
        /// Reads the keys MyReservationsPageVM passes: ReservationGroups (flattened in group order),
        /// SelectedItemId (a locker number), RefreshDetails, and the list page itself as parent.
        /// </summary>
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            IsBusy = true;

            if (parameters?.ContainsKey("__NavigationParentPage") ?? false)
            {
                _parent = parameters["__NavigationParentPage"] as MyReservationsPageVM;
            }

            bool isRefreshDetails = true;
            if (parameters?.ContainsKey("RefreshDetails") ?? false)
            {
                isRefreshDetails = (bool)parameters["RefreshDetails"];
            }

            if ((isRefreshDetails || ReservationItems.Count == 0) && (parameters?.ContainsKey("ReservationGroups") ?? false))
            {
                var reservationGroups = (List<ReservationGroup>)parameters["ReservationGroups"];
                ReservationItems = new ObservableCollection<Reservation>(reservationGroups.SelectMany(group => group));
            }

            string openLockerWithNumber = AppResourceManager.GetString("OpenLockerWithNumber");
            foreach (var item in ReservationItems)
            {
                item.OpenLockerText = string.Format(openLockerWithNumber, item.LockerNumber);
                SetOpenLockerState(item);
            }

            if (parameters?.ContainsKey("SelectedItemId") ?? false)
            {
                string selectedItemId = parameters["SelectedItemId"] as string;
                SelectedReservation = ReservationItems.FirstOrDefault(item => item.LockerNumber == selectedItemId);
            }

            IsBusy = false;
        }

        #endregion

        #region Remote Unlock

        /// <summary>
        /// The message shows only for reservations that can be opened remotely at all.
        /// </summary>
        private void SetOpenLockerState(Reservation item)
        {
            item.ShowOpenLockerButton = CheckAndSetAirUnlockStatus(item);
            item.ShowErrorMessage = item.CanRemoteOpen && !item.ShowOpenLockerButton;
        }

        private void UpdateLockerStatusAsOpened(string lockerNumber)
        {
            foreach (var item in ReservationItems)
            {
                if (item.LockerNumber == lockerNumber)
                {
                    item.LastAccessed = DateTime.Now;
                    item.IsAirUnlockAvailable = false;
                    item.ShowOpenLockerButton = false;
                    item.ShowErrorMessage = false;
                }
            }
        }

        private bool IsReservationReadyToOpen(Reservation item)
        {
            return _parent?.IsPackageReadyForPickup(item) ?? true;
        }

        public void StartRangingBeacon()
        {
            // The guard keeps repeated calls from attaching the handlers twice.
            if (!_isStartedRanging)
            {
                BeaconConnector.UpdatedRange += IBeacon_OnUpdatedRange;
                BeaconConnector.ExitedRange += IBeacon_OnExitedRange;
            }
            _isStartedRanging = true;
        }

        public void StopRangingBeacon()
        {
            if (_isStartedRanging)
            {
                BeaconConnector.UpdatedRange -= IBeacon_OnUpdatedRange;
                BeaconConnector.ExitedRange -= IBeacon_OnExitedRange;
            }
            _isStartedRanging = false;
        }

        /// <summary>
        /// The list page's rule for every reservation: its beacon (matched on major and minor)
        /// must be closer than the unlock radius and the app online. A reading of zero or less is
        /// unusable and leaves the state as it was; a missing beacon takes the unlock away.
        /// </summary>
        public async void IBeacon_OnUpdatedRange(List<SharedBeacon> beacons)
        {
            lastEnterTime = DateTime.Now;

            try
            {
                if (ReservationItems == null || IsBusy)
                    return;

                bool bluetooth = IsBluetoothEnabled();
                // No toast here: range updates come every second or so.
                bool hasInternet = bluetooth && await NetworkHelpers.HasInternetConnection(false);

                foreach (var item in ReservationItems.ToList())
                {
                    if (!item.CanRemoteOpen)
                        continue;

                    if (bluetooth)
                    {
                        var beacon = beacons?.FirstOrDefault(x => x.Major.Equals(item.iBeaconRangeMajor) && x.Minor.Equals(item.iBeaconRangeMinor));

                        if (beacon == null)
                            item.IsAirUnlockAvailable = false;
                        else if (beacon.Distance > 0)
                            item.IsAirUnlockAvailable = hasInternet && beacon.Distance < _beaconRangeDistance && IsReservationReadyToOpen(item);
                    }

                    SetOpenLockerState(item);
                }
            }
            catch (Exception)
            {
            }
        }

        public void IBeacon_OnExitedRange()
        {
            // Exits within the threshold, in seconds, of the last range update are noise while
            // Bluetooth is on.
            if ((DateTime.Now - lastEnterTime).TotalSeconds < _iBeaconExitThreshold && IsBluetoothEnabled())
                return;

            try
            {
                if (ReservationItems != null && IsBusy == false)
                {
                    foreach (var item in ReservationItems.ToList())
                    {
                        if (item.CanRemoteOpen)
                        {
                            item.IsAirUnlockAvailable = false;
                            SetOpenLockerState(item);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion
    }
}
