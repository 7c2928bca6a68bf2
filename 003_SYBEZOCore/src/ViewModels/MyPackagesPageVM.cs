/*
 * View model for a page that lists the signed-in user's packages and lets locker packages be
 * opened remotely when a beacon shows the phone is near. LoadPackages fetches pages from the
 * package service, or from the cache when offline, and keeps the non-mailroom subset in
 * LockerPackages. It also rebuilds PackageGroups, which puts groups by kiosk name for mailroom
 * packages first and locker packages after. Navigation triggers the first load, the list's item
 * threshold loads the next page, and refresh clears everything and reloads page 1. Once a load
 * finds a remote-openable package, beacon ranging starts, but only after OnAppearing's
 * registration callback has set CanStartRanging. Range events then switch each package's
 * IsAirUnlockAvailable, which RemoteOpenCommand checks, and IsBusy is shared by all of these as a
 * gate against overlapping work.
 */
using System;
using Xamarin.Forms;
using System.Threading.Tasks;
using System.Windows.Input;
using SYBEZO.Core.Mvvm;
using SYBEZO.Core.Helpers;
using System.Composition;
using Acr.UserDialogs;
using SYBEZO.Core.Models;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Calmeno.Library.Composition;
using Prism.Navigation;
using SYBEZO.Core.Interfaces;
using Prism.Commands;
using SYBEZO.Core.Views;
using SYBEZO.Core.Messages;
using SYBEZO.Core.Events;
using System.Text;

namespace SYBEZO.Core.ViewModels
{
    /// <summary>
    /// The Shared attribute makes the composition container hand out a single instance, so the list
    /// state and the ranging flags below are shared across all importers.
    /// </summary>
    [ExportViewModel("MyPackagesPageVM")]
    [Export(typeof(IMyPackagesPageVM)), Shared]
    public class MyPackagesPageVM : BaseRemoteUnlockViewModel, IExportViewModel, IMyPackagesPageVM
    {
        /// <summary>
        /// Imported properties are filled by the container after construction, so they cannot be
        /// used in the constructor, while the unmarked services below are assigned in the
        /// constructor.
        /// </summary>
        [Import]
        public IBeaconConnector BeaconConnector { get; set; }

        [Import]
        public IPackageDetailPageVM PackageDetailPageVM { get; set; }

        [Import]
        public IUserPreferenceEx UserPreference { get; set; }

        public IPackageCacheService PackageCacheService { get; set; }

        public IPackageService PackageService { get; set; }

        public IAllPackageMessenger AllPackageMessenger { get; set; }

        public IPermissionHelpersEx PermissionHelpers { get; set; }

        IPlatformServiceEx PlatformService { get; set; }

        IMetricsService MetricsService { get; set; }

        private IAppSetupEx _appSetup;

        /// <summary>
        /// Starts at construction time, so an exit event within the exit threshold of the view
        /// model being created is ignored like one that follows a range update.
        /// </summary>
        private DateTime lastEnterTime = DateTime.Now;

        [ImportingConstructor]
        public MyPackagesPageVM(
            IAppSetupEx appSetup,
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
            :base(lockerService, beaconConnector, platformService, networkHelpers, appResourceManager, appCore, pushNotificationMessenger)
        {
            _appSetup = appSetup;
            Title = appResourceManager.GetString("MyPackages");
            IconSource = appResourceManager.GetString("AllPackagesTabIcon");
            
            PlatformService = platformService;
            PackageService = packageService;
            PackageCacheService = packageCacheService;
            AllPackageMessenger = allPackageMessenger;
            PermissionHelpers = permissionHelpers;
            MetricsService = metricsService;

            // Gives PackageGroups and LockerPackages empty values before any load, so
            // OnNavigatedTo's Count check and the beacon handlers never see a null collection from
            // the start.
            InitPackageGroups();
            DistanceColor = Color.White;
            // Unlock radius used by the range handler. For example, a range of 2 and a delta of
            // 0.5 give 2.5, and a beacon must read closer than that.
            _beaconRangeDistance = appSetup.iBeaconRange + appSetup.iBeaconRangeDelta;

            // The parameters argument is not read by OnNavigatedTo, so passing null from
            // ShellNavigatedTo reruns the same reset and first-load check.
            appCore.EventAggregator.GetEvent<ShellNavigatedToPackageEvent>().Subscribe((current) => ShellNavigatedTo(current));
        }

        private int _itemTreshold;
        public int ItemTreshold
        {
            get => _itemTreshold;
            set => SetProperty(ref _itemTreshold, value);
        }

        public void ShellNavigatedTo(string current)
        {
            OnNavigatedTo(null);
        }

        public bool CanStartRanging { get; set; }

        public bool IsStartedRanging { get; set; }

        public void InitVM()
        {
            InitPackageGroups();
        }

        private string _lockerAccessCode;
        public string LockerAccessCode
        {
            get => _lockerAccessCode;
            set => SetProperty(ref _lockerAccessCode, value);
        }

        DelegateCommand _showAccessCodeCommand;
        public DelegateCommand ShowAccessCodeCommand
            => _showAccessCodeCommand ?? new DelegateCommand(async () =>
            {
                await NavigationManager.NavigateModalAsync(typeof(MyAccessPage));
            });
        
        /// <summary>
        /// Replaces both collections with new empty ones instead of clearing them, so a bound view
        /// sees a property change.
        /// </summary>
        void InitPackageGroups()
        {
            PackageGroups = new ObservableCollection<PackageGroup>();
            LockerPackages = new List<Package>();
        }

        private Color _distanceColor;
        public Color DistanceColor
        {
            get => _distanceColor;
            set => SetProperty(ref _distanceColor, value);
        }

        private double _distanceTo;
        public double DistanceTo
        {
            get => _distanceTo;
            set => SetProperty(ref _distanceTo, value);
        }
        
        /// <summary>
        /// Seconds within which an exit event after the last range update is ignored, read live
        /// from the app setup on each use.
        /// </summary>
        public int _iBeaconExitThreshold
        {
            get => _appSetup.iBeaconExitThreshold;
        }

        string SelectedItemId;
        bool _refreshDetails;
        DelegateCommand _selectionChangedCommand;
        /// <summary>
        /// Does nothing when offline or busy. A selection passes the whole group list, the tracking
        /// number and the refresh flag to the detail page. It then clears SelectedItem so that
        /// tapping the same package again raises a new selection.
        /// </summary>
        public DelegateCommand SelectionChangedCommand
            => _selectionChangedCommand ?? new DelegateCommand(async () =>
            {
                var hasInternet = await this.NetworkHelpers.HasInternetConnection();
                if (!hasInternet)
                    return;
                if (IsBusy)
                    return;
                if (SelectedItem != null)
                {
                    SelectedItemId = SelectedItem.TrackingNumber;
                    IsBusy = true;
                    UserDialogs.Instance.ShowLoading();
                    await Task.Delay(100);
                    var parameters = new NavigationParameters();
                    parameters.Add("PackageGroups", PackageGroups.ToList());
                    parameters.Add("SelectedPackageId", SelectedItemId);
                    parameters.Add("RefreshDetails", _refreshDetails);
                    // Cleared after being passed, so only the first detail navigation after an
                    // online load asks the detail page to refresh.
                    _refreshDetails = false;
                    await NavigationManager.NavigateAsync(typeof(PackageDetailPage), parameters, this);
                    
                    UserDialogs.Instance.HideLoading();
                    IsBusy = false;
                    SelectedItem = null;
                }
            });

        /// <summary>
        /// Bound to the list's remaining-items threshold. ItemsTresholdReached decides whether
        /// another page is actually fetched.
        /// </summary>
        public ICommand ItemTresholdReachedCommand
        {
            get
            {
                return new Command(async () => {
                    await ItemsTresholdReached();
                });
            }
        }
        
        /// <summary>
        /// Runs once the container has set every import. It is async void, so the composition does
        /// not wait for the location prompt.
        /// </summary>
        [OnImportsSatisfied]
        public async void OnImportsSatisfied()
        {
            await PermissionHelpers.DisplayLocationPermissionWhenUnknown();
        }

        public void OnAppearing()
        {
            // The registration callback sets CanStartRanging, and StartRangingBeacon does nothing
            // until then. A load that finds remote-openable packages before this has run will not
            // start ranging.
            CheckAndReqisterIBeacon();
        }

        public void OnDisappearing()
        {

        }

        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            LockerAccessCode = UserPreference.LockerAccessCode;

            DistanceColor = Color.White;
            
            // Resets the paging guard and busy flags so a page left mid-load can load again when
            // revisited.
            _tresholding = false;
            
            IsBusy = false;
            IsRefreshing = false;
            // Packages load only on the first visit or when the list is empty, so returning from
            // the detail page keeps the current list and page.
            if (AppCore.IsUserLoggedIn && PackageGroups.Count == 0)
            {
                await LoadPackages();
            }
        }
        
        private bool _isRefreshing;
        public bool IsRefreshing
        {
            get => _isRefreshing;
            set => SetProperty(ref _isRefreshing, value);
        }
        public ICommand RefreshCommand
        {
            get
            {
                // Clears the visible groups and locker packages and empties allData before
                // reloading page 1. Because a page 1 load appends its response to allData,
                // skipping the clear would repeat old packages once later pages are merged.
                return new Command(async () => {
                    if (IsBusy)
                        return;
                    IsRefreshing = true;
                    LockerPackages = new ObservableCollection<Package>();
                    PackageGroups = LoadPackagesToGroups();
                    allData = new List<Package>();
                    await LoadPackages();
                    IsRefreshing = false;
                });
            }
        }

        private const int RefreshDuration = 2;
        private bool _tresholding;
        private async Task ItemsTresholdReached()
        {
            // This blocks overlapping loads when the list scrolls to its end repeatedly, and stops
            // once the last known page has been fetched. LoadPackages moves CurrentPage to the
            // requested page only when it loads, so a failed or offline load is asked for again.
            if (_tresholding || IsBusy || CurrentPage >= TotalPages)
                return;

            _tresholding = true;

            await LoadPackages(true, CurrentPage + 1);

            _tresholding = false;
        }

        /// <summary>
        /// Both values change only after a successful online response. They start at 0, so the
        /// threshold check 0 &gt;= 0 blocks page loads until the first page has arrived.
        /// </summary>
        public int CurrentPage { get; set; }

        public int TotalPages { get; set; }

        string _noPackageText;
        public string NoPackageText
        {
            get => _noPackageText;
            set => SetProperty(ref _noPackageText, value);
        }

        ObservableCollection<PackageGroup> _packageGroups;
        public ObservableCollection<PackageGroup> PackageGroups
        {
            get => _packageGroups;
            set => SetProperty(ref _packageGroups, value);
        }

        IList<Package> _lockerPackages;
        /// <summary>
        /// Holds only non-mailroom packages. The beacon handlers and UpdatePackageStatusAsCollected
        /// work on this list, not on the groups.
        /// </summary>
        IList<Package> LockerPackages
        {
            get => _lockerPackages;
            set => SetProperty(ref _lockerPackages, value);
        }

        Package _selectedItem;
        public Package SelectedItem
        {
            get => _selectedItem;
            set => SetProperty(ref _selectedItem, value);
        }

        /// <summary>
        /// Accumulates every package fetched online across pages, and is emptied only by
        /// RefreshCommand. Pages after the first rebuild the groups and the cache from this list.
        /// </summary>
        List<Package> allData  =new List<Package>();
        DelegateCommand<Package> _remoteOpenCommand;
        public DelegateCommand<Package> RemoteOpenCommand
        {
            get
            {
                // Acts only when beacon ranging has marked the package as in range and ready. Any
                // exception, including one from a null parameter, ends in the localized alert and
                // a tracked event.
                return _remoteOpenCommand ?? new DelegateCommand<Package>(async (selectedItem) =>
                {
                    try
                    {
                        if (selectedItem.IsAirUnlockAvailable)
                        {
                            var remoteOpenSuccess = await RemoteOpenLocker(selectedItem);
                            if (remoteOpenSuccess)
                            {
                                // Turning availability off right away, and moving the locker's
                                // packages to group 2, keeps the button hidden.
                                // IsPackageReadyForPickup accepts only groups 1 and 3, so later
                                // range updates cannot turn it back on.
                                selectedItem.IsAirUnlockAvailable = false;
                                UpdatePackageStatusAsCollected(selectedItem.LockerNumber);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        var errorMessage = AppResourceManager.GetString("RemoteOpenErrorMessage");
                        var title = AppResourceManager.GetString("RemoteOpen");
                        var ok = AppResourceManager.GetString("OK");
                        UserDialogs.Instance.Alert(errorMessage, title, ok);
                        MetricsService.TrackEvent($"MyPackages RemoteOpen Exception in {ex.Message}");
                    }
                });
            }
        }

        /// <summary>
        /// Marks every locker package that shares the locker number, since one remote open opens
        /// the whole locker. Mailroom packages are not in LockerPackages and are untouched.
        /// </summary>
        public void UpdatePackageStatusAsCollected(string lockerNumber)
        {
            var statusCollected = AppResourceManager.GetString("Collected");
            foreach (var pkg in LockerPackages)
            {
                if (pkg.LockerNumber.Equals(lockerNumber))
                {
                    pkg.Status = statusCollected;
                    pkg.StatusGroupId = 2;
                    pkg.IsAirUnlockVisible = false;
                    pkg.IsAirUnlockAvailable = false;
                }
            }
        }

        /// <summary>
        /// Returns at once while another load is running. Offline it shows cached packages and
        /// leaves the paging state alone, so the next threshold asks again for the same page.
        /// Online it fetches the page, rebuilds the groups, caches the data, updates the paging
        /// counts and the total shown by the messenger, and may start beacon ranging.
        /// </summary>
        public async Task LoadPackages(bool showLoading = true, int page = 1)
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
                var isOnline = await NetworkHelpers.HasInternetConnection();
                if (!isOnline)
                {
                    // The cache holds whatever the last online load saved, which is the full
                    // allData after later pages or just page 1 after a first-page load.
                    var packages = await PackageCacheService.GetPackagesFromCache();
                    if (packages != null && packages.Count > 0)
                    {
                        LockerPackages = GetLockerPackages(packages);
                        PackageGroups = LoadPackagesToGroups(packages);
                    }
                    else
                    {
                        PackageGroups = LoadPackagesToGroups();
                        NoPackageText = AppResourceManager.GetString("NoPackageAvailable");
                    }
                    // The offline path returns here and skips the paging update, the messenger and
                    // the ranging start below.
                    await Task.Delay(500);
                    if (showLoading)
                        UserDialogs.Instance.HideLoading();
                    IsBusy = false;
                    return;
                }
                _refreshDetails = true;
                // For page 1 the groups are reset here and rebuilt below from this response. Later
                // pages keep them until they are rebuilt from the accumulated allData, so earlier
                // pages stay visible.
                if (page == 1)
                    InitPackageGroups();
                var response = await PackageService.GetPackages(page);
                bool redirectToLogin = false;
                // CheckResponseStatus decides whether the response can be used and sets
                // redirectToLogin. A rejected response leaves the lists and paging untouched but
                // still reaches the login redirect below.
                if (CheckResponseStatus(response.StatusCode, out redirectToLogin))
                {
                    // For example, with TotalPages 3 and CurrentPage 1, the threshold asks for
                    // page 2. Its packages are appended to allData, which then holds pages 1 and
                    // 2, and the groups are rebuilt from both.
                    if (page > 1)
                    {
                        if (response.Data != null && response.Data.Count > 0)
                        {
                            allData.AddRange(response.Data);
                            LockerPackages = GetLockerPackages(allData);
                            PackageGroups = LoadPackagesToGroups(allData);
                        }
                        else
                        {
                            NoPackageText = AppResourceManager.GetString("NoPackageAvailable");
                        }
                        if (isOnline)
                        {
                            if(allData!=null && allData.Count>0)
                                await PackageCacheService.SavePackagesToCache(allData);
                        }
                    }
                    else
                    {
                        // A first page replaces the groups with only its own packages and seeds
                        // allData, which later pages extend.
                        if (response.Data != null && response.Data.Count > 0)
                        {
                            LockerPackages = GetLockerPackages(response.Data);
                            PackageGroups = LoadPackagesToGroups(response.Data);
                            allData.AddRange(response.Data);
                        }
                        else
                        {
                            PackageGroups = LoadPackagesToGroups();
                            NoPackageText = AppResourceManager.GetString("NoPackageAvailable");
                        }
                        if (isOnline)
                        {
                            if(response.Data!=null && response.Data.Count>0)
                                await PackageCacheService.SavePackagesToCache(response.Data);
                        }
                    }

                    TotalPages = response.TotalPages;
                    this.CurrentPage = page;

                    AllPackageMessenger.Notify(response.TotalCount);

                    // Check to start ranging locker
                    if (LockerPackages?.Count > 0 && LockerPackages.Any(p => p.CanRemoteOpen))
                        StartRangingBeacon();
                }
                await Task.Delay(300);

                // This call is to check/detect location setting
                if (page == 1)
                    Device.BeginInvokeOnMainThread(async () => await PermissionHelpers.DisplayLocationPermissionWhenUnknown());
                NoPackageText = AppResourceManager.GetString("NoPackageAvailable");
                if (redirectToLogin)
                {
                    UserDialogs.Instance.HideLoading();
                    // Hides the loading dialog before leaving, because the final HideLoading below
                    // is also reached and the app moves to the main page first.
                    await AppCore.GoToMainPage(redirectToLogin);
                }
                IsBusy = false;
            }
            catch (Exception)
            {
                // Clears the busy flag on any failure so later loads and commands are not blocked.
                // The dialog is hidden right after.
                IsBusy = false;
            }

            if (showLoading)
                UserDialogs.Instance.HideLoading();
        }
        
        /// <summary>
        /// Keeps packages that are not mailroom items, as a new list separate from the input.
        /// </summary>
        IList<Package> GetLockerPackages(IList<Package> packages)
        {
            return packages.Where(p => !p.IsMailroom).ToList();
        }

        /// <summary>
        /// Null or empty input gives an empty collection. Otherwise mailroom groups come first,
        /// then locker groups, each keyed by kiosk name in first-seen order. For example, A (kiosk
        /// X, locker), B (kiosk Y, mailroom) and C (kiosk X, locker) give [Y: B], [X: A, C], and a
        /// kiosk with both kinds appears twice.
        /// </summary>
        ObservableCollection<PackageGroup> LoadPackagesToGroups(IList<Package> packages = null)
        {
            if (packages != null && packages.Count > 0)
            {
                var packageGroups = new List<PackageGroup>();
                var mailroomPackages = packages.Where(p => p.IsMailroom).ToList();
                if (mailroomPackages.Count() > 0)
                {
                    var mailroomGroups = mailroomPackages.GroupBy(package => package.KioskName);
                    foreach (var mailroomGroup in mailroomGroups)
                    {
                        var group = new PackageGroup(mailroomGroup.Key, new ObservableCollection<Package>(), false);
                        foreach (var item in mailroomGroup)
                        {
                            group.Add(item);
                        }
                        packageGroups.Add(group);
                    }
                }
                var groups = packages.Where(p => !p.IsMailroom).GroupBy(package => package.KioskName);
                foreach (var g in groups)
                {
                    var group = new PackageGroup(g.Key, new ObservableCollection<Package>(), false);
                    foreach (var item in g)
                    {
                        group.Add(item);
                    }
                    packageGroups.Add(group);
                }

                if (packageGroups.Count > 0)
                    return new ObservableCollection<PackageGroup>(packageGroups);
            }
            return new ObservableCollection<PackageGroup>();
        }

        public void CheckAndReqisterIBeacon()
        {
            // Hands the beacon connector to the permission helper. The callback is the only place
            // in this class that sets CanStartRanging.
            PermissionHelpers.CheckAndReqisterIBeacon(BeaconConnector, () => CanStartRanging = true);
        }

        public void StartRangingBeacon()
        {
            // Checking IsStartedRanging keeps the handlers from being attached twice, which would
            // run each range event twice.
            if (!IsStartedRanging && CanStartRanging)
            {
                BeaconConnector.UpdatedRange += IBeacon_OnUpdatedRange;
                BeaconConnector.ExitedRange += IBeacon_OnExitedRange;

                // Starts the detail page's ranging along with this page's, and StopRangingBeacon
                // stops both together.
                PackageDetailPageVM.StartRangingBeacon();

                BeaconConnector.StartRanging();
                // Set only when ranging started, so a call made before CanStartRanging is true
                // leaves the start to a later call.
                IsStartedRanging = true;
            }
        }

        public void StopRangingBeacon()
        {
            if (IsStartedRanging)
            {
                BeaconConnector.UpdatedRange -= IBeacon_OnUpdatedRange;
                BeaconConnector.ExitedRange -= IBeacon_OnExitedRange;

                PackageDetailPageVM.StopRangingBeacon();

                BeaconConnector.StopRanging();
            }

            // Reset even when ranging never started, so a later StartRangingBeacon can begin
            // cleanly.
            IsStartedRanging = false;
        }

        private float _beaconRangeDistance;

        public bool IsPackageReadyForPickup(Package item)
        {
            // Ready means in a locker bank with status group 1 or 3. Group 2, set on collection,
            // is excluded.
            return item.IsInLockerBank && (item.StatusGroupId == 1 || item.StatusGroupId == 3);
        }

        public async void IBeacon_OnUpdatedRange(List<SharedBeacon> beacons)
        {
            // Records the time of this update, which the exit handler compares with its threshold.
            lastEnterTime = DateTime.Now;
            DistanceColor = Color.Transparent;
            try
            {
                // With Bluetooth off or a load running, every locker package loses air unlock and
                // the indicator turns white.
                if (IsBluetoothEnabled() && LockerPackages != null && !IsBusy)
                {
                    var internetAvailable = await this.NetworkHelpers.HasInternetConnection();
                    foreach (var item in LockerPackages)
                    {
                        if (item.CanRemoteOpen)
                        {
                            // Each remote-openable package is matched to a beacon by major and
                            // minor values. A package with no match becomes unavailable and hides
                            // the indicator.
                            var beacon = beacons.Where(x => x.Major.Equals(item.iBeaconRangeMajor) && x.Minor.Equals(item.iBeaconRangeMinor)).FirstOrDefault();
                            if (beacon != null)
                            {
                                var distance = beacon.Distance;
                                if (distance > 0)
                                {
                                    // Maps distance onto twice the unlock radius. With a radius of
                                    // 2.5, a reading of 1 gives (5 - 1) / 5 = 0.8, which is green
                                    // and within range. A reading of 3 gives 0.4, which is red and
                                    // out of range. Readings beyond 5 go negative.
                                    DistanceTo = ((_beaconRangeDistance * 2) - distance) / (_beaconRangeDistance * 2);
                                    // DistanceTo and DistanceColor are single values, so with
                                    // several matched packages the last one processed decides what
                                    // is shown.
                                    DistanceColor = DistanceTo > 0.5 ? Color.FromHex("#72bf44") : Color.Red;
                                    if (distance > 0 && distance < _beaconRangeDistance)
                                        item.IsAirUnlockAvailable = internetAvailable && IsPackageReadyForPickup(item);
                                    else
                                        item.IsAirUnlockAvailable = false;
                                }
                                else
                                    DistanceColor = Color.Yellow;
                            }
                            else
                            {
                                DistanceColor = Color.Transparent;
                                item.IsAirUnlockAvailable = false;
                            }
                        }
                    }
                }
                else
                {
                    DistanceColor = Color.White;
                    foreach (var item in LockerPackages)
                        item.IsAirUnlockAvailable = false;
                }
            }
            catch (Exception)
            {
            }
        }
        
        public void IBeacon_OnExitedRange()
        {
            DistanceColor = Color.Transparent;
            // An exit that comes within the threshold, in seconds, of the last range update is
            // ignored while Bluetooth is on, so a brief signal drop does not hide the unlock button.
            if ((DateTime.Now - lastEnterTime).TotalSeconds < _iBeaconExitThreshold && IsBluetoothEnabled())
                return;

            try
            {
                // While a load is running the exit is ignored, and the next range update
                // recomputes availability. Only remote-openable packages are switched off.
                if (LockerPackages != null && !IsBusy)
                {
                    foreach (var item in LockerPackages)
                    {
                        if (item.CanRemoteOpen)
                        {
                            item.IsAirUnlockAvailable = false;
                        }
                    }
                }
            }
            catch(Exception)
            {
            }
        }
    }
}
