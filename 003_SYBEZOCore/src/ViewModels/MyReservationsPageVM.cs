/*
 * Loads the signed-in user's locker reservations from the locker service, 25 per page, and groups
 * them by kiosk name for the list page. From the list the user can open a reservation's detail
 * page or remotely open a locker. Page 1 replaces the shown list, and later pages requested
 * through ItemTresholdReachedCommand are appended to allData before the groups are rebuilt. When a
 * loaded reservation can be opened remotely and iBeacon registration has allowed ranging, beacon
 * range events set each reservation's IsAirUnlockAvailable from its measured distance. IsBusy
 * keeps loading, selection and the beacon handlers from running over one another. Navigation to
 * the package tab reruns OnNavigatedTo, which loads only when no groups are shown.
 */
using Acr.UserDialogs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using SYBEZO.Core.Events;
using SYBEZO.Core.Helpers;
using SYBEZO.Core.Interfaces;
using SYBEZO.Core.Messages;
using SYBEZO.Core.Models;
using SYBEZO.Core.Mvvm;
using SYBEZO.Core.Views;
using Calmeno.Library.Composition;
using Prism.Commands;
using Xamarin.Forms;
using System.Composition;

namespace SYBEZO.Core.ViewModels
{
    /// <summary>
    /// Exported under the view model name and as IMyReservationsPageVM; Shared makes the container
    /// hand out one instance, so list, paging and ranging state persist between visits.
    /// </summary>
    [ExportViewModel("MyReservationsPageVM"), Shared]
    [Export(typeof(IMyReservationsPageVM))]
    public class MyReservationsPageVM : BaseRemoteUnlockViewModel, IExportViewModel, IMyReservationsPageVM
    {
        #region Fields
        /// <summary>
        /// Source of the beacon range, range delta and exit threshold settings.
        /// </summary>
        private IAppSetupEx _appSetup;

        /// <summary>
        /// Sum of iBeaconRange and iBeaconRangeDelta: the distance below which air unlock is
        /// offered, and half the scale used for DistanceTo.
        /// </summary>
        private float _beaconRangeDistance;

        private int _itemTreshold;

        private string _lockerAccessCode;

        private DelegateCommand _showAccessCodeCommand;

        /// <summary>
        /// Ranging is started and stopped on this detail view model together with this one.
        /// </summary>
        [Import]
        public IReservationDetailPageVM ReservationDetailPageVM { get; set; }

        private Color _distanceColor;

        private double _distanceTo;
        #endregion
        #region Props
        [Import]
        public IUserPreferenceEx UserPreference { get; set; }
        public IBeaconConnector BeaconConnector { get; set; }

        public IPackageCacheService PackageCacheService { get; set; }
        public IPackageService PackageService { get; set; }
        public IAllPackageMessenger AllPackageMessenger { get; set; }
        public IPermissionHelpersEx PermissionHelpers { get; set; }

        private IPlatformServiceEx PlatformService { get; set; }

        private IMetricsService MetricsService { get; set; }

        [Import]
        public ILockerService LockerService { get; set; }
        /// <summary>
        /// True only while navigation to the detail page is awaited in SelectionChangedCommand.
        /// </summary>
        public bool IsDetailPageOpening { get; set; }
        #endregion
        #region private variables   

        private DelegateCommand _selectionChangedCommand;

        /// <summary>
        /// Every successful non-empty load appends its reservations here, and only RefreshCommand
        /// resets it; pages after the first rebuild the shown list from its whole content.
        /// </summary>
        private List<Reservation> allData = new List<Reservation>();

        private const int RefreshDuration = 2;

        private bool _isRefreshing;

        /// <summary>
        /// Set while ItemsTresholdReached loads a page, so repeated threshold events start only one
        /// request.
        /// </summary>
        private bool _tresholding;

        private string _noPackageText;

        private ObservableCollection<ReservationGroup> _reservationGroups;

        /// <summary>
        /// Flat list of the shown reservations that the beacon handlers and
        /// UpdateLockerStatusAsOpened walk.
        /// </summary>
        private IList<Reservation> _reservations;

        /// <summary>
        /// Locker number of the tapped reservation, passed to the detail page so it can find that
        /// reservation in the groups.
        /// </summary>
        private string SelectedItemId;

        private Reservation _selectedItem;

        /// <summary>
        /// Time of the latest range update; IBeacon_OnExitedRange compares it with the exit
        /// threshold.
        /// </summary>
        private DateTime lastEnterTime = DateTime.Now;

        private DelegateCommand<Reservation> _remoteOpenCommand;

        /// <summary>
        /// Placed as true into the detail page's navigation parameters and reset to false after
        /// they are built.
        /// </summary>
        private bool _refreshDetails;

        #endregion

        [ImportingConstructor]
        public MyReservationsPageVM(IAppSetupEx appSetup,
                                ILockerService lockerService,
                                IBeaconConnector beaconConnector,
                                IPlatformServiceEx platformService,
                                INetworkHelpers networkHelpers,
                                IAppResourceManager appResourceManager,
                                IAppCore appCore,
                                IPushNotificationMessenger pushNotificationMessenger,
                                IPackageService packageService,
                                IPackageCacheService packageCacheService,
                                IAllPackageMessenger allPackageMessenger,
                                IPermissionHelpersEx permissionHelpers,
                                IMetricsService metricsService)
                                : base(lockerService, beaconConnector, platformService, networkHelpers, appResourceManager, appCore, pushNotificationMessenger)
        {
            _appSetup = appSetup;
            BeaconConnector = beaconConnector;
            Title = appResourceManager.GetString("MyLockers");

            IconSource = appResourceManager.GetString("AllPackagesTabIcon");
            PlatformService = platformService;
            PackageService = packageService;
            PackageCacheService = packageCacheService;
            AllPackageMessenger = allPackageMessenger;
            PermissionHelpers = permissionHelpers;
            MetricsService = metricsService;
            // Creates empty collections so OnNavigatedTo can read ReservationGroups.Count before
            // anything is loaded.
            InitReservationGroups();
            DistanceColor = Color.White;
            // Example: a range of 3 and a delta of 1 give 4, so air unlock is offered below 4 and
            // DistanceTo is scaled against 8.
            _beaconRangeDistance = appSetup.iBeaconRange + appSetup.iBeaconRangeDelta;

            // Every navigation to the package tab goes through ShellNavigatedTo and therefore
            // OnNavigatedTo.
            appCore.EventAggregator.GetEvent<ShellNavigatedToPackageEvent>().Subscribe(ShellNavigatedTo);
        }

        public int ItemTreshold
        {
            get
            {
                return _itemTreshold;
            }

            set
            {
                SetProperty(ref _itemTreshold, value);
            }
        }

        /// <summary>
        /// Ignores the navigated target and passes null, which OnNavigatedTo does not read.
        /// </summary>
        public void ShellNavigatedTo(string current)
        {
            OnNavigatedTo(null);
        }

        /// <summary>
        /// Set by the iBeacon registration callback; StartRangingBeacon does nothing until it is
        /// true.
        /// </summary>
        public bool CanStartRanging { get; set; }
        public bool IsStartedRanging { get; set; }

        /// <summary>
        /// With the groups emptied, the next OnNavigatedTo loads page 1 again.
        /// </summary>
        public void InitVM()
        {
            InitReservationGroups();
        }

        public string LockerAccessCode
        {
            get
            {
                return _lockerAccessCode;
            }
            set
            {
                SetProperty(ref _lockerAccessCode, value);
            }
        }

        public DelegateCommand ShowAccessCodeCommand
        {
            get
            {
                // Opens the access code page modally; the field is returned when set, otherwise a
                // new command.
                return _showAccessCodeCommand ?? new DelegateCommand(async () =>
                {
                    await NavigationManager.NavigateModalAsync(typeof(MyAccessPage));
                });
            }
        }

        /// <summary>
        /// Assigns new instances instead of clearing, so SetProperty raises change notifications
        /// for the bound list.
        /// </summary>
        private void InitReservationGroups()
        {
            ReservationGroups = new ObservableCollection<ReservationGroup>();
            Reservations = new List<Reservation>();
        }

        public Color DistanceColor
        {
            get
            {
                return _distanceColor;
            }
            set
            {
                SetProperty(ref _distanceColor, value);
            }
        }

        public double DistanceTo
        {
            get
            {
                return _distanceTo;
            }
            set
            {
                SetProperty(ref _distanceTo, value);
            }
        }

        /// <summary>
        /// Seconds after the last range update during which an exit event is ignored while
        /// Bluetooth is on.
        /// </summary>
        public int _iBeaconExitThreshold
        {
            get { return _appSetup.iBeaconExitThreshold; }
        }

        public DelegateCommand SelectionChangedCommand
        {
            get
            {
                return _selectionChangedCommand ?? new DelegateCommand(async () =>
                        {
                            // Without a connection the tap does nothing and the selection is kept.
                            if (!await NetworkHelpers.HasInternetConnection(true))
                                return;

                            if (IsBusy)
                                return;

                            // A reservation without a locker number cannot be opened, because the
                            // detail page is given only the locker number to find it by.
                            if (SelectedItem != null && !string.IsNullOrEmpty(SelectedItem.LockerNumber))
                            {
                                SelectedItemId = SelectedItem.LockerNumber;

                                IsBusy = true;
                                UserDialogs.Instance.ShowLoading();
                                await Task.Delay(100);

                                _refreshDetails = true;

                                // The detail page receives a copy of the current groups, so its
                                // list does not follow later reloads here.
                                var parameters = new Prism.Navigation.NavigationParameters
                                {
                                    { "ReservationGroups", ReservationGroups.ToList() },
                                    { "SelectedItemId", SelectedItemId},
                                    { "RefreshDetails", _refreshDetails}
                                };

                                IsDetailPageOpening = true;
                                _refreshDetails = false;
                                await NavigationManager.NavigateAsync(typeof(ReservationDetailPage), parameters, viewModel: this);
                                UserDialogs.Instance.HideLoading();
                                IsDetailPageOpening = false;
                                IsBusy = false;
                                // Clears the selection so the list shows no selected row and the
                                // same reservation can be picked again.
                                SelectedItem = null;
                            }
                        });
            }
        }

        /// <summary>
        /// A new command is built on each read; its work is guarded by ItemsTresholdReached.
        /// </summary>
        public ICommand ItemTresholdReachedCommand => new Command(async () => await ItemsTresholdReached());

        #region OnImportsSatisfied
        /// <summary>
        /// Runs once the container has filled the imports; being async void, the container does not
        /// wait for the permission prompt.
        /// </summary>
        [OnImportsSatisfied]
        public async void OnImportsSatisfied()
        {
            await PermissionHelpers.DisplayLocationPermissionWhenUnknown();
        }

        #endregion

        public void OnAppearing()
        {
            // Ranging can start only after this registration calls back with CanStartRanging set.
            CheckAndReqisterIBeacon();
        }

        public void OnDisappearing()
        {
        }

        /// <summary>
        /// Resets the paging guard, busy flag and refresh indicator, so a state left set by an
        /// earlier visit does not block this one.
        /// </summary>
        public override async void OnNavigatedTo(Prism.Navigation.INavigationParameters parameters)
        {
            LockerAccessCode = UserPreference.LockerAccessCode;
            DistanceColor = Color.White;
            _tresholding = false;
            IsBusy = false;
            IsRefreshing = false;

			// Loads only when the user is logged in and nothing is shown; a non-empty list is kept
			// until a refresh.
			if (AppCore.IsUserLoggedIn && ReservationGroups.Count == 0)
            {
                await LoadReservations();
			}

		}

        public bool IsRefreshing
        {
            get
            {
                return _isRefreshing;
            }
            set
            {
                SetProperty(ref _isRefreshing, value);
            }
        }

        /// <summary>
        /// Pull-to-refresh: empties the shown list and allData, then reloads page 1; ignored while
        /// a load is running.
        /// </summary>
        public ICommand RefreshCommand => new Command(async () =>
            {
                if (IsBusy) return;
                IsRefreshing = true;

                Reservations = new ObservableCollection<Reservation>();
                // Called with no reservations, this returns an empty collection.
                ReservationGroups = LoadReservationsToGroups();

                allData = new List<Reservation>();

                await LoadReservations();

                IsRefreshing = false;
            });


        private async Task ItemsTresholdReached()
        {
            // Example: with CurrentPage 2 and TotalPages 3, page 3 is requested; once CurrentPage
            // is 3 no further request is made.
            if (_tresholding || IsBusy || CurrentPage >= TotalPages)
                return;

            _tresholding = true;
            // The next page is requested; LoadReservations moves CurrentPage to it only on a
            // successful response, so a failed load is asked for again.
            await LoadReservations(true, CurrentPage + 1);
            _tresholding = false;
        }

        /// <summary>
        /// Both are updated only after a response whose status CheckResponseStatus accepts.
        /// </summary>
        public int CurrentPage { get; set; }
        public int TotalPages { get; set; }

        public string NoPackageText
        {
            get
            {
                return _noPackageText;
            }
            set
            {
                SetProperty(ref _noPackageText, value);
            }
        }

        public ObservableCollection<ReservationGroup> ReservationGroups
        {
            get
            {
                return _reservationGroups;
            }
            set
            {
                SetProperty(ref _reservationGroups, value);
            }
        }

        private IList<Reservation> Reservations
        {
            get
            {
                return _reservations;
            }
            set
            {
                SetProperty(ref _reservations, value);
            }
        }

        public Reservation SelectedItem
        {
            get
            {
                return _selectedItem;
            }
            set
            {
                SetProperty(ref _selectedItem, value);
            }
        }

        /// <summary>
        /// Acts only when the reservation is currently marked as in unlock range; a true result
        /// marks every reservation of that locker as opened.
        /// </summary>
        public DelegateCommand<Reservation> RemoteOpenCommand =>
          _remoteOpenCommand ?? new DelegateCommand<Reservation>(async (selectedItem) =>
            {
                try
                {
                    if (selectedItem.IsAirUnlockAvailable)
                    {
                        var response = await RemoteOpenReservationLocker(selectedItem);
                        if (response)
                        {
                            selectedItem.IsAirUnlockAvailable = false;
                            UpdateLockerStatusAsOpened(selectedItem.LockerNumber);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception is reported with a localized alert and tracked with its
                    // message; the reservation's state is left unchanged.
                    var error = AppResourceManager.GetString("RemoteOpenErrorMessage");
                    var title = AppResourceManager.GetString("RemoteOpen");
                    var btnOk = AppResourceManager.GetString("OK");

                    UserDialogs.Instance.Alert(error, title, btnOk);
                    MetricsService.TrackEvent("MyPackages RemoteOpen Exception in " + ex.Message);
                }

            });

        /// <summary>
        /// Applies to every shown reservation with the given locker number, stamping the access
        /// time and hiding the air unlock option.
        /// </summary>
        public void UpdateLockerStatusAsOpened(string lockerNumber)
        {
            foreach (var package in Reservations)
            {
                if (package.LockerNumber.Equals(lockerNumber))
                {
                    package.LastAccessed = DateTime.Now;
                    package.IsAirUnlockVisible = false;
                    package.IsAirUnlockAvailable = false;
                }

            }
        }

        /// <summary>
        /// Requests one page of 25 reservations; page 1 replaces the shown list, later pages append
        /// to allData. Returns at once while another load runs.
        /// </summary>
        public async Task LoadReservations(bool showLoading = true, int page = 1)
        {
            if (IsBusy)
                return;

            PlatformService.ClearNotificationBadge();

            if (showLoading)
                UserDialogs.Instance.ShowLoading();

            try
            {
                IsBusy = true;

                NoPackageText = string.Empty;
                _refreshDetails = true;

                // The visible groups and reservations are emptied before the request for page 1. A
                // failed or empty response therefore leaves an empty list; later pages keep the
                // list until they replace it.
                if (page == 1)
                    InitReservationGroups();
                var response = await LockerService.GetReservationLockers(page, 25);
                // A null Data is treated as an empty page.
                var packages = new List<Reservation>(response.Data ?? new List<Reservation>());

                bool redirectToLogin;
                // CheckResponseStatus also reports through redirectToLogin whether the user must
                // sign in again, which is handled after the list update.
                if (CheckResponseStatus(response.StatusCode, out redirectToLogin))
                {
                    if (page > 1)
                    {
                        // Example: 25 reservations from page 1 plus 10 from page 2 give 35 in
                        // allData, from which Reservations and all groups are rebuilt.
                        if (response.Data != null && response.Data.Count > 0)
                        {
                            allData.AddRange(packages);
                            Reservations = GetLockerPackages(allData);
                            ReservationGroups = LoadReservationsToGroups(allData);
                        }
                        else
                        {
                            // An empty later page keeps the list already shown.
                            NoPackageText = AppResourceManager.GetString("NoPackageAvailable");
                        }
                    }
                    else
                    {
                        if (response.Data != null && response.Data.Count > 0)
                        {
                            Reservations = GetLockerPackages(packages);
                            ReservationGroups = LoadReservationsToGroups(packages);

                            // Added after the list is built, so later pages extend from these.
                            allData.AddRange(packages);
                        }
                        else
                        {
                            ReservationGroups = LoadReservationsToGroups();
                            NoPackageText = AppResourceManager.GetString("NoPackageAvailable");
                        }
                    }
                    // A failing status leaves TotalPages and CurrentPage unchanged, so the same
                    // page is requested on the next threshold event.
                    TotalPages = response.TotalPages;
                    CurrentPage = page;

                    AllPackageMessenger.Notify(response.TotalCount);

                    // Ranging is started only when a shown reservation can be opened remotely;
                    // StartRangingBeacon ignores repeated calls.
                    if (Reservations?.Count > 0)
                    {
                        if (Reservations.Any(p => p.CanRemoteOpen))
                        {
                            StartRangingBeacon();
                        }
                    }
                }

                await Task.Delay(300);

                if (page == 1)
                {
                    // The permission prompt is shown on the UI thread, and only after a page 1
                    // load.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await PermissionHelpers.DisplayLocationPermissionWhenUnknown();
                    });
                }
                // Set after every completed request, with or without data, so the text is empty
                // only while a request runs.
                NoPackageText = AppResourceManager.GetString("NoPackageAvailable");

                if (redirectToLogin)
                {
                    UserDialogs.Instance.HideLoading();
                    // The loading indicator is hidden before leaving for the main page.
                    await AppCore.GoToMainPage(redirectToLogin);
                }

                IsBusy = false;
            }
            catch (Exception ex)
            {
                // The error is not shown; only the busy flag is reset, and the indicator is hidden
                // below.
                IsBusy = false;
            }

            if (showLoading)
            {
                UserDialogs.Instance.HideLoading();
            }
        }

        /// <summary>
        /// Returns a new list, so later additions to allData do not change Reservations until it is
        /// reassigned.
        /// </summary>
        private IList<Reservation> GetLockerPackages(IList<Reservation> packages)
        {
            var result = packages.ToList();

            return result;
        }

        /// <summary>
        /// Groups by KioskName in order of first appearance. Example: kiosks A, B, A give group A
        /// with two reservations, then B with one. Null or empty input gives an empty collection.
        /// </summary>
        private ObservableCollection<ReservationGroup> LoadReservationsToGroups(IList<Reservation> packages = null)
        {
            if (packages != null && packages.Count > 0)
            {
                var groups = new List<ReservationGroup>();

                var grouped = packages
                    .GroupBy(package => package.KioskName);

                foreach (var kioskLockers in grouped)
                {
                    var packageGroup = new ReservationGroup(kioskLockers.Key, new ObservableCollection<Reservation>(), false);

                    foreach (var package in kioskLockers)
                    {
                        packageGroup.Add(package);
                    }

                    groups.Add(packageGroup);
                }

                if (groups.Count > 0)
                    return new ObservableCollection<ReservationGroup>(groups);
            }

            return new ObservableCollection<ReservationGroup>();
        }

        public void CheckAndReqisterIBeacon()
        {
            // The callback allows ranging; StartRangingBeacon must run after it to begin.
            PermissionHelpers.CheckAndReqisterIBeacon(BeaconConnector, () =>
            {
                CanStartRanging = true;
            }, true);
        }

        public void StartRangingBeacon()
        {
            if (!IsStartedRanging && CanStartRanging)
            {
                // The detail view model's ranging is started along with this one's, and the event
                // subscriptions are made once per start.
                BeaconConnector.UpdatedRange += IBeacon_OnUpdatedRange;
                BeaconConnector.ExitedRange += IBeacon_OnExitedRange;
                ReservationDetailPageVM.StartRangingBeacon();
                BeaconConnector.StartRanging();
                // Set only when ranging started, so a call made before CanStartRanging is true
                // leaves the start to a later call.
                IsStartedRanging = true;
            }
        }

        /// <summary>
        /// Unsubscribes and stops only when ranging was started; the flag is reset either way.
        /// </summary>
        public void StopRangingBeacon()
        {
            if (IsStartedRanging)
            {
                BeaconConnector.UpdatedRange -= IBeacon_OnUpdatedRange;
                BeaconConnector.ExitedRange -= IBeacon_OnExitedRange;
                ReservationDetailPageVM.StopRangingBeacon();
                BeaconConnector.StopRanging();
            }

            IsStartedRanging = false;
        }

        public bool IsPackageReadyForPickup(Reservation item)
        {
            // Every reservation counts as ready, so air unlock depends only on distance and
            // connectivity.
            return true;
        }

        public async void IBeacon_OnUpdatedRange(List<SharedBeacon> beacons)
        {
            // Recorded before any checks, so a recent update holds off IBeacon_OnExitedRange even
            // when this handler changes nothing.
            lastEnterTime = DateTime.Now;
            DistanceColor = Color.Transparent;

            try
            {
                if (IsBluetoothEnabled() && Reservations != null && !IsBusy)
                {
                    // Connectivity is checked once per range update and applied to every
                    // reservation in range.
                    var hasInternet = await NetworkHelpers.HasInternetConnection(true);

                    foreach (var item in Reservations)
                    {

                        if (item.CanRemoteOpen)
                        {
                            // A reservation matches the first beacon whose major and minor equal
                            // its own.
                            var sharedBeacon = beacons
                            .Where(x => x.Major.Equals(item.iBeaconRangeMajor) && x.Minor.Equals(item.iBeaconRangeMinor))
                            .FirstOrDefault();

                            if (sharedBeacon != null)
                            {
                                var packageBeacon = sharedBeacon.Distance;

                                if (packageBeacon > 0)
                                {
                                    // Example: a limit of 4 gives a scale of 8; a distance of 2
                                    // gives (8-2)/8 = 0.75 and green, a distance of 6 gives 0.25
                                    // and red. DistanceTo and DistanceColor are shared, so the
                                    // last matching reservation sets them.
                                    DistanceTo = (_beaconRangeDistance * 2 - packageBeacon) / (_beaconRangeDistance * 2);
                                    DistanceColor = DistanceTo > 0.5 ? Color.FromHex("#72bf44") : Color.Red;
                                    if (packageBeacon > 0 && packageBeacon < _beaconRangeDistance)
                                    {
                                        item.IsAirUnlockAvailable = hasInternet && IsPackageReadyForPickup(item);
                                    }
                                    else
                                    {
                                        item.IsAirUnlockAvailable = false;
                                    }
                                }
                                else
                                {
                                    // A distance of zero or below turns the indicator yellow and
                                    // leaves the reservation's unlock state as it was.
                                    DistanceColor = Color.Yellow;
                                }
                            }
                            else
                            {
                                // A reservation whose beacon is absent from this update loses the
                                // unlock option.
                                DistanceColor = Color.Transparent;
                                item.IsAirUnlockAvailable = false;
                            }
                        }
                    }
                }
                else
                {
                    // With Bluetooth off, no list or a load running, every reservation loses the
                    // unlock option; if Reservations is null the loop throws and the empty catch
                    // ends the handler.
                    DistanceColor = Color.White;
                    foreach (var item in Reservations)
                    {
                        item.IsAirUnlockAvailable = false;
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        public void IBeacon_OnExitedRange()
        {
            DistanceColor = Color.Transparent;
            // Example: with a threshold of 10 and the last update 4 seconds ago, the exit is
            // ignored while Bluetooth is on; with Bluetooth off it is handled at once.
            if ((DateTime.Now - this.lastEnterTime).TotalSeconds < _iBeaconExitThreshold && this.IsBluetoothEnabled())
                return;

            try
            {
                // Only reservations that can be opened remotely are reset, and nothing changes
                // while a load runs.
                if (Reservations != null && !IsBusy)
                {
                    foreach (var item in Reservations)
                    {
                        if (item.CanRemoteOpen)
                        {
                            item.IsAirUnlockAvailable = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }
    }
}
