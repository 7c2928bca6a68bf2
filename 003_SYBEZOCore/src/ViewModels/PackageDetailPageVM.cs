/*
 * Backs a package detail page. On navigation it receives package groups and a selected tracking
 * number, flattens the groups into PackageItems, and prepares each package's remote-open state on
 * a background task, starting with the selected package and working outward. Once
 * StartRangingBeacon subscribes to them, beacon range events drive the distance readout. They also
 * switch the selected package's unlock button on or off by comparing the matching beacon's
 * distance with the configured radius. RemoteOpenCommand opens a locker through the base view
 * model and marks the packages in that locker as collected, both here and in the parent packages
 * page. Navigation, loading and the beacon handlers all share the parent link, the selection and
 * the busy flag.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Windows.Input;
using System.Linq;
using Prism.Navigation;
using Acr.UserDialogs;
using Calmeno.Library.Composition;
using System.Composition;
using Prism.Commands;
using SYBEZO.Core.Models;
using SYBEZO.Core.Helpers;
using SYBEZO.Core.Interfaces;
using SYBEZO.Core.Mvvm;
using SYBEZO.Core.Messages;

namespace SYBEZO.Core.ViewModels
{
    /// <summary>
    /// With [Shared], the composition container hands out one instance, so PackageItems, the
    /// selection and the parent link persist from one navigation to the next.
    /// </summary>
    [ExportViewModel("PackageDetailPageVM")]
    [Export(typeof(IPackageDetailPageVM))]
    [Shared]
    public class PackageDetailPageVM : BaseRemoteUnlockViewModel, IPackageDetailPageVM
    {
        #region Private Member

        /// <summary>
        /// Set from navigation parameters. It is null when the page was opened without a
        /// MyPackagesPageVM; then collected status is updated only locally and no package counts as
        /// ready for pickup.
        /// </summary>
        private MyPackagesPageVM _parent = null;

        private readonly IAppSetupEx _appSetup;
        /// <summary>
        /// Time of the last range update; the exit handler ignores exits that come within the exit
        /// threshold of it. Because it starts at construction time, an early exit right after
        /// creation is also ignored.
        /// </summary>
        private DateTime lastEnterTime = DateTime.Now;
        private bool _isShowDistance = false;
        /// <summary>
        /// Unlock radius, in the units of beacon.Distance: the configured range plus its delta,
        /// e.g. 3 + 1 = 4.
        /// </summary>
        private float _beaconRangeDistance;
        private String _distance;
        private Color _distanceColor;
        private Double _distanceTo = 0.0;

        /// <summary>
        /// True only while PackageItems is being replaced, so the SelectedPackage setter can ignore
        /// selections made during that change notification.
        /// </summary>
        private bool _packageItemsLoading;
        private ObservableCollection<Package> _packageItems = null;
        private DelegateCommand<Package> _remoteOpenCommand = null;
        private Package _selectedPackage = null;

        #endregion

        #region Component

        [Import]
        public IPackageService PackageService { get; set; }

        /// <summary>
        /// StartRangingBeacon and StopRangingBeacon use this imported property to attach and detach
        /// the range handlers; the constructor's connector goes to the base class.
        /// </summary>
        [Import]
        public IBeaconConnector BeaconConnector { get; set; }

        private IMetricsService MetricsService { get; set; }
        private IPlatformServiceEx PlatformService { get; set; }

        #endregion

        #region Constructor

        [ImportingConstructor]
        public PackageDetailPageVM(IAppSetupEx appSetup,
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
            PlatformService = platformService;
            MetricsService = metricsService;
            AppResourceManager = appResourceManager;
            Title = appResourceManager.GetString("Package");

            _beaconRangeDistance = appSetup.iBeaconRange + appSetup.iBeaconRangeDelta;

            // The collection must exist before OnNavigatedTo counts it.
            InitVM();
            Distance = "";
            DistanceColor = Color.White;
            IsShowDistance = false;
        }

        #endregion

        public void InitVM()
        {
            PackageItems = new ObservableCollection<Package>();
        }

        #region Binding Members

        public bool IsShowDistance
        {
            get { return _isShowDistance; }
            set { SetProperty(ref _isShowDistance, value); }
        }

        /// <summary>
        /// Builds a new command on each read; each execution flips whether the distance readout is
        /// shown.
        /// </summary>
        public ICommand ShowDistanceCommand
        {
            get
            {
                return new Command(() =>
                {
                    IsShowDistance = !IsShowDistance;
                });
            }
        }

        /// <summary>
        /// Measured in seconds, as it is compared with TotalSeconds in IBeacon_OnExitedRange.
        /// </summary>
        public int _iBeaconExitThreshold
        {
            get
            {
                return _appSetup.iBeaconExitThreshold;
            }
        }

        public String Distance
        {
            get { return _distance; }
            set { SetProperty(ref _distance, value); }
        }

        public Color DistanceColor
        {
            get { return _distanceColor; }
            set { SetProperty(ref _distanceColor, value); }
        }

        /// <summary>
        /// Closeness ratio set by the range handler: 1 at distance zero, 0.5 at the unlock radius,
        /// and negative beyond twice the radius.
        /// </summary>
        public Double DistanceTo
        {
            get { return _distanceTo; }
            set { SetProperty(ref _distanceTo, value); }
        }

        public bool CanStartRanging { get; set; }

        public bool IsStartedRanging { get; set; }

        /// <summary>
        /// Runs on each navigation to the page. The selection is made before the background load so
        /// that LoadAllPackageDetails has an index to work outward from.
        /// </summary>
        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            DistanceColor = Color.White;
            Distance = "......";

            IsBusy = true;

            if (parameters?.ContainsKey("__NavigationParentPage") ?? true)
            {
                // The as cast yields null for any other parent type.
                _parent = parameters["__NavigationParentPage"] as MyPackagesPageVM;
            }

            // Details are rebuilt unless the caller passes RefreshDetails as false, and they are
            // also rebuilt when the list is still empty.
            bool isRefreshDetails = true;
            if (parameters?.ContainsKey("RefreshDetails") ?? true)
            {
                isRefreshDetails = (bool)parameters["RefreshDetails"];
            }

            if (isRefreshDetails || PackageItems.Count() == 0)
            {
                List<SYBEZO.Core.Models.Package> packages = new List<SYBEZO.Core.Models.Package>();
                // Without PackageGroups, the existing items are kept or the list stays empty.
                if (parameters?.ContainsKey("PackageGroups") ?? false)
                {
                    var packageGroups = (List<SYBEZO.Core.Models.PackageGroup>)parameters["PackageGroups"];
                    foreach (SYBEZO.Core.Models.PackageGroup packageGroup in packageGroups)
                    {
                        // Each group is enumerated as packages and the groups are flattened in
                        // order, e.g. groups of 2 and 3 give 5 items.
                        foreach (SYBEZO.Core.Models.Package package in packageGroup)
                        {
                            packages.Add(package);
                        }
                    }
                    PackageItems = new ObservableCollection<SYBEZO.Core.Models.Package>(packages);
                }
            }

            if (PackageItems.Count() > 0)
            {
                if (parameters?.ContainsKey("SelectedPackageId") ?? false)
                {
                    string selectedPackageId = (string)parameters["SelectedPackageId"];
                    // Matches by tracking number. With no match, SelectedPackage becomes null and
                    // the background load below does nothing. The assignment also runs the
                    // setter's detail load.
                    SelectedPackage = PackageItems.FirstOrDefault(p => p.TrackingNumber == selectedPackageId);
                }
            }

            IsBusy = false;

            // A freshly created token can never be cancelled.
            await RunLoadingTask(new CancellationToken());
        }

        public ObservableCollection<Package> PackageItems
        {
            get
            {
                return _packageItems;
            }
            set
            {
                // Bracketing SetProperty with the flag makes the SelectedPackage setter drop any
                // value that a PropertyChanged handler assigns during this change.
                _packageItemsLoading = true;
                SetProperty(ref _packageItems, value);
                _packageItemsLoading = false;
            }
        }

        public DelegateCommand<Package> RemoteOpenCommand
        {
            get
            {
                // Each execution tries a remote open only for a package whose IsAirUnlockAvailable
                // is set, which the range handler sets while the beacon is inside the radius and
                // the parent reports the package ready.
                return _remoteOpenCommand ??
                    new DelegateCommand<Package>(
                        async (selectedItem) =>
                        {
                            try
                            {
                                if (selectedItem.IsAirUnlockAvailable)
                                {
                                    // RemoteOpenLocker comes from the base view model; only a true
                                    // result marks the locker as collected.
                                    bool isRemoteOpenSuccess = await RemoteOpenLocker(selectedItem, true);

                                    if (isRemoteOpenSuccess)
                                    {
                                        UpdatePackageStatusAsCollected(selectedItem.LockerNumber);

                                        // The parent list is updated as well, so the packages page
                                        // reflects the opened locker.
                                        _parent?.UpdatePackageStatusAsCollected(selectedItem.LockerNumber);
                                    }
                                }
                            }
                            catch (Exception e)
                            {
                                // Any exception, including one thrown by RemoteOpenLocker, ends in
                                // an alert and a tracked metric event, and the package states are
                                // left as they were.
                                string errorTitle = AppResourceManager.GetString("RemoteOpenErrorMessage");
                                string alertTitle = AppResourceManager.GetString("RemoteOpen");
                                string ok = AppResourceManager.GetString("OK");
                                UserDialogs.Instance.Alert(errorTitle, alertTitle, ok);
                                MetricsService.TrackEvent($"PackageDetail RemoteOpen Exception in {e.Message}");
                            }
                        });
            }
        }

        /// <summary>
        /// Hides and disables unlock on every package stored in the given locker, not only on the
        /// package that was opened.
        /// </summary>
        private void UpdatePackageStatusAsCollected(string lockerNumber)
        {
            string statusText = AppResourceManager.GetString("Collected");

            foreach (var item in PackageItems)
            {
                if (item.LockerNumber.Equals(lockerNumber))
                {
                    item.IsAirUnlockVisible = false;
                    item.IsAirUnlockAvailable = false;
                }
            }
        }

        public Package SelectedPackage
        {
            get
            {
                return _selectedPackage;
            }
            set
            {
                // Ignored while PackageItems is being replaced; see _packageItemsLoading.
                if (_packageItemsLoading)
                    return;

                SetProperty(ref _selectedPackage, value);

                string pkgTitle = AppResourceManager.GetString("Package");
                Title = pkgTitle;

                // The setter cannot be async, so the detail load is handed to AsyncHelper.RunSync.
                AsyncHelper.RunSync(async () =>
                {
                    return await LoadPackageDetail(_selectedPackage, false);
                });
            }
        }

        private bool IsPackageDetailLoaded(SYBEZO.Core.Models.Package package)
        {
            // Any non-null package counts as loaded. A call with refresh set to false therefore
            // returns a non-null package unchanged, without checking the network.
            return package != null;
        }

        /// <summary>
        /// The index must lie within PackageItems, or the indexer throws.
        /// </summary>
        private async Task<Package> LoadPackageDetail(int index, bool refresh)
        {
            Package package = PackageItems[index];

            return await LoadPackageDetail(package, refresh);
        }

        /// <summary>
        /// Returns null for a null package or when there is no internet connection, and
        /// LoadAllPackageDetails stops at the first null. Otherwise it returns the same package
        /// object after updating its display state in place.
        /// </summary>
        private async Task<Package> LoadPackageDetail(SYBEZO.Core.Models.Package package, bool refresh)
        {
            if (package == null)
            {
                return null;
            }

            bool isLoaded = IsPackageDetailLoaded(package);

            if (refresh == false && isLoaded)
            {
                return package;
            }

            if (!await NetworkHelpers.HasInternetConnection(true))
            {
                return null;
            }

            package.ShowErrorMessage = false;
            Package targetPackage = package;

            package.IsAirUnlockVisible = true;

            // The button and the error message are complementary: the error shows exactly when
            // CheckAndSetAirUnlockStatus withholds the button. Exceptions here are swallowed and
            // the package is still returned.
            try
            {
                if (package.IsAirUnlockVisible)
                {
                    string openLockerWithNumber = AppResourceManager.GetString("OpenLockerWithNumber");
                    package.OpenLockerText = string.Format(openLockerWithNumber, targetPackage.LockerNumber);

                    package.ShowOpenLockerButton = CheckAndSetAirUnlockStatus(package);

                    package.ShowErrorMessage = !package.ShowOpenLockerButton;
                }
                else
                {
                    package.ShowOpenLockerButton = false;
                    package.ShowErrorMessage = false;
                }
            }
            catch (Exception)
            {

            }

            return package;
        }

        public async Task RunLoadingTask(CancellationToken token)
        {
            // Task.Run moves the loading off the caller's thread. Passing the token as well means
            // a token that is already cancelled stops the task before it starts.
            await Task.Run(async () =>
            {
                await LoadAllPackageDetails(token);
            }, token);
        }

        /// <summary>
        /// Loads packages in order of their distance from the selected one, alternating between the
        /// item after it and the item before it.
        /// </summary>
        public async Task LoadAllPackageDetails(CancellationToken token)
        {
            IsBusy = true;
            try
            {
                int packagesCount = PackageItems.Count;

                if (packagesCount > 0 && SelectedPackage != null)
                {
                    int selectedIndex = PackageItems.IndexOf(SelectedPackage);
                    if (selectedIndex >= 0)
                    {
                        // Example: 5 items with the selected one at index 1 give guideMax = max(1,
                        // 3) = 3. Guide 1 loads 2 then 0; guide 2 loads 3; guide 3 loads 4; guide
                        // 4 falls outside both ends. The selected item itself was already handled
                        // by the setter.
                        int guideMax = Math.Max((int)selectedIndex, packagesCount - selectedIndex - 1);
                        int guide = 0;
                        int loadIndex = 0;

                        while (guide <= guideMax)
                        {
                            // Cancellation throws here and is caught below, after which IsBusy is
                            // cleared.
                            token.ThrowIfCancellationRequested();

                            guide++;
                            loadIndex = selectedIndex + guide;
                            if (loadIndex < packagesCount)
                            {
                                // A null result, such as when there is no internet connection,
                                // ends the load.
                                if (await LoadPackageDetail(PackageItems[(int)loadIndex], false) == null)
                                {
                                    // Quit loading as something went wrong
                                    return;
                                }
                            }

                            loadIndex = selectedIndex + (guide * -1);
                            if (loadIndex >= 0)
                            {
                                if (await LoadPackageDetail(PackageItems[(int)loadIndex], false) == null)
                                {
                                    // Quit loading as something went wrong
                                    return;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {

            }

            IsBusy = false;
        }

        public void StartRangingBeacon()
        {
            // The flag keeps the handlers from being attached twice, which would run each handler
            // twice per event.
            if (!IsStartedRanging)
            {
                BeaconConnector.UpdatedRange += IBeacon_OnUpdatedRange;
                BeaconConnector.ExitedRange += IBeacon_OnExitedRange;
            }
            IsStartedRanging = true;
        }

        public void StopRangingBeacon()
        {
            if (IsStartedRanging)
            {
                BeaconConnector.UpdatedRange -= IBeacon_OnUpdatedRange;
                BeaconConnector.ExitedRange -= IBeacon_OnExitedRange;
            }
            IsStartedRanging = false;
        }

        bool IsPackageReadyForPickup(Package item)
        {
            // Without a packages page as parent, the rule can't be asked, so no unlock is offered.
            return _parent?.IsPackageReadyForPickup(item) ?? false;
        }

        /// <summary>
        /// Called with the beacons seen in a ranging pass. Only the selected package is evaluated.
        /// While IsBusy is set, nothing but lastEnterTime changes.
        /// </summary>
        public void IBeacon_OnUpdatedRange(List<SharedBeacon> beacons)
        {
            lastEnterTime = DateTime.Now;

            try
            {
                if (IsBluetoothEnabled() && SelectedPackage != null && IsBusy == false)
                {
                    Package item = SelectedPackage;
                    if (item != null)
                    {
                        item.ShowErrorMessage = false;

                        // A package without remote open only hides the readout colour and keeps
                        // its state.
                        if (item.CanRemoteOpen == false)
                        {
                            DistanceColor = Color.Transparent;
                            return;
                        }

                        // The beacon is matched on the package's major and minor values; all other
                        // beacons are ignored.
                        SharedBeacon beacon = beacons.Where(x => x.Major.Equals(item.iBeaconRangeMajor) && x.Minor.Equals(item.iBeaconRangeMinor)).FirstOrDefault();

                        if (beacon != null)
                        {
                            double distance = beacon.Distance;

                            if (distance > 0)
                            {
                                Distance = distance.ToString("0.######");

                                // With a radius of 4, doubled to 8: distance 2 gives (8 - 2) / 8 =
                                // 0.75, which is green; distance 5 gives 0.375, which is red;
                                // distance 4 gives exactly 0.5, which is red.
                                DistanceTo = ((_beaconRangeDistance * 2) - distance) / (_beaconRangeDistance * 2);
                                DistanceColor = DistanceTo > 0.5 ? Color.FromHex("#72bf44") : Color.Red;

                                // Green appears exactly when the distance is inside the radius, so
                                // the colour and the unlock check switch together.
                                if (distance > 0.0 && distance < _beaconRangeDistance)
                                {
                                    // Inside the radius, availability still depends on the
                                    // parent's pickup rule, and the button depends on
                                    // CheckAndSetAirUnlockStatus.
                                    item.IsAirUnlockAvailable = IsPackageReadyForPickup(item);

                                    item.ShowOpenLockerButton = CheckAndSetAirUnlockStatus(item);
                                    item.ShowErrorMessage = !item.ShowOpenLockerButton;
                                }
                                else
                                {
                                    item.IsAirUnlockAvailable = false;
                                    item.ShowOpenLockerButton = false;
                                    item.ShowErrorMessage = !item.ShowOpenLockerButton;
                                }

                            }
                            else
                            {
                                // A non-positive distance is treated as an unusable reading: the
                                // colour turns yellow and the unlock state is left as it was.
                                DistanceColor = Color.Yellow;
                            }
                        }
                        else
                        {
                            // The selected beacon is missing from this pass, so unlock is
                            // withdrawn from a remote-openable package.
                            DistanceColor = Color.Transparent;
                            Distance = "no beacon";

                            if (item.CanRemoteOpen)
                            {
                                item.IsAirUnlockAvailable = false;
                                item.ShowOpenLockerButton = false;
                                item.ShowErrorMessage = !item.ShowOpenLockerButton;
                            }
                        }
                    }
                }
                else if (IsBusy == false)
                {
                    // With Bluetooth off or nothing selected, every remote-openable package loses
                    // its unlock and shows the error message.
                    DistanceColor = Color.White;

                    foreach (var item in PackageItems)
                    {
                        if (item.CanRemoteOpen)
                        {
                            item.IsAirUnlockAvailable = false;
                            item.ShowOpenLockerButton = false;
                            item.ShowErrorMessage = true;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any exception leaves the package states as they were and shows only an error
                // readout.
                Distance = "error";
                DistanceColor = Color.Transparent;
            }
        }

        public void IBeacon_OnExitedRange()
        {
            Distance = "out of range";
            DistanceColor = Color.Transparent;

            // An exit that comes less than the threshold after the last range update, with
            // Bluetooth on, is treated as a blip. For example, with a threshold of 5 and a last
            // update 3 seconds ago, the text is cleared and the unlock states are kept, while the
            // colour stays transparent.
            if ((DateTime.Now - lastEnterTime).TotalSeconds < _iBeaconExitThreshold && IsBluetoothEnabled())
            {
                Distance = "";
                return;
            }

            try
            {
                // Otherwise every remote-openable package loses its unlock and shows the error,
                // unless a load is in progress.
                if (PackageItems != null && IsBusy == false)
                {
                    foreach (var item in PackageItems)
                    {
                        if (item.CanRemoteOpen)
                        {
                            item.IsAirUnlockAvailable = false;
                            item.ShowOpenLockerButton = false;
                            item.ShowErrorMessage = true;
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
