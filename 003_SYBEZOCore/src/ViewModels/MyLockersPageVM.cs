/*
 * Backs a page that lists the signed-in user's personal lockers, grouped by locker bank, and uses
 * beacon ranging to mark lockers as ready for air unlock. Navigation, either directly or through
 * the shell event, resets the lists and loads page 1 through LoadLockers. Refresh and list paging
 * also go through LoadLockers and are guarded by IsBusy and _tresholding. Tapping an item opens
 * PackageDetailPage with the current groups. Ranging starts only after CheckAndReqisterIBeacon's
 * callback sets CanStartRanging. Range updates and exit events then share Lockers and
 * lastEnterTime to set DistanceTo, DistanceColor and each locker's IsAirUnlockAvailable.
 */
using Acr.UserDialogs;
using Calmeno.Library.Composition;
using Prism.Commands;
using Prism.Navigation;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Newtonsoft.Json;
using SYBEZO.Core.Events;
using SYBEZO.Core.Helpers;
using SYBEZO.Core.Interfaces;
using SYBEZO.Core.Messages;
using SYBEZO.Core.Mvvm;
using SYBEZO.Core.Models;
using SYBEZO.Core.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using System.Composition;

namespace SYBEZO.Core.ViewModels
{
	/// <summary>
	/// Marked [Shared], so the composition container hands out one instance, and state such as
	/// Lockers and the ranging flags lives across navigations.
	/// </summary>
	[ExportViewModel("MyLockersPageVM")]
	[Export(typeof(IMyLockersPageVM))]
	[Shared]
	public class MyLockersPageVM : BaseRemoteUnlockViewModel, IExportViewModel, IMyLockersPageVM
	{
		#region Private Member

		private IAppSetupEx _appSetup;
		/// <summary>
		/// The range limit used by IBeacon_OnUpdatedRange: range plus delta, for example 2 + 0.5 =
		/// 2.5.
		/// </summary>
		private float _beaconRangeDistance;
		private int _itemTreshold;
		/// <summary>
		/// Replaced with an empty list on every pull-to-refresh.
		/// </summary>
		private List<PersonalLocker> allData = new List<PersonalLocker>();
		private Color _distanceColor;

		private double _distanceTo;

		/// <summary>
		/// Holds the locker number, not the object, and is passed to the detail page as
		/// SelectedPackageId.
		/// </summary>
		private string SelectedItemId;
		private DelegateCommand _selectionChangedCommand;
		private DelegateCommand _showAccessCodeCommand;
		private DelegateCommand<PersonalLocker> _remoteOpenCommand;
		/// <summary>
		/// Sent once as RefreshDetails on the next navigation to the detail page, then reset to
		/// false.
		/// </summary>
		private bool _refreshDetails;

		/// <summary>
		/// Stamped on every range update; IBeacon_OnExitedRange compares it with the exit threshold
		/// to ignore exit events that follow an update too closely.
		/// </summary>
		private DateTime lastEnterTime = DateTime.Now;
		#endregion

		#region Constructor

		[ImportingConstructor]
		public MyLockersPageVM(IAppSetupEx appSetup,
			ILockerService lockerService,
			IBeaconConnector beaconConnector,
			IPlatformServiceEx platformService,
			INetworkHelpers networkHelpers,
			IAppResourceManager appResourceManager,
			IAppCore appCore,
			IPushNotificationMessenger pushNotificationMessenger,
			IPackageService packageService,
			IPersonalLockerCacheService lockerCacheService,
			IAllPackageMessenger allPackageMessenger,
			IPermissionHelpersEx permissionHelpers,
			IMetricsService metricsService) : base(lockerService,
				beaconConnector, platformService, networkHelpers,
				appResourceManager, appCore, pushNotificationMessenger)
		{
			_appSetup = appSetup;
			Title = appResourceManager.GetString("MyLockers");
			IconSource = appResourceManager.GetString("AllPackagesTabIcon");

			PlatformService = platformService;
			PackageService = packageService;
			LockerCacheService = lockerCacheService;
			AllPackageMessenger = allPackageMessenger;
			PermissionHelpers = permissionHelpers;
			MetricsService = metricsService;
			LockerService = lockerService;
			// Creates empty collections so the bindings and the beacon handlers find non-null
			// lists before the first load.
			InitLockerGroups();
			DistanceColor = Color.White;
			_beaconRangeDistance = appSetup.iBeaconRange + appSetup.iBeaconRangeDelta;
			// When the shell navigates to the locker tab, the page reloads through OnNavigatedTo
			// with null parameters.
			appCore.EventAggregator.GetEvent<ShellNavigatedToLockerEvent>().Subscribe(ShellNavigatedTo);
		}
		#endregion
		#region  Constants

		private const int RefreshDuration = 2;

		#endregion

		#region Properties

		public int ItemTreshold
		{
			get { return _itemTreshold; }
			set
			{
				SetProperty(ref _itemTreshold, value);
			}
		}

		/// <summary>
		/// The route string is not used; OnNavigatedTo does not read its parameters either, so
		/// passing null is enough.
		/// </summary>
		public void ShellNavigatedTo(string current) 
		{
			OnNavigatedTo(null);
		}

		/// <summary>
		/// Set by the registration callback in CheckAndReqisterIBeacon; StartRangingBeacon does
		/// nothing until this is true.
		/// </summary>
		public bool CanStartRanging { get; set; }
		public bool IsStartedRanging { get; set; }

		public void InitVM()
		{
			InitLockerGroups();
		}

		void InitLockerGroups()
		{
			LockerGroups = new ObservableCollection<LockerGroup>();
			Lockers = new List<PersonalLocker>();
		}

		[Import]
		public IBeaconConnector BeaconConnector { get; set; }

		[Import]
		public IPackageDetailPageVM PackageDetailPageVM { get; set; }

		[Import]
		public IUserPreferenceEx UserPreference { get; set; }

		public IPersonalLockerCacheService LockerCacheService { get; set; }

		public IPackageService PackageService { get; set; }

		public IAllPackageMessenger AllPackageMessenger { get; set; }

		public IPermissionHelpersEx PermissionHelpers { get; set; }

		IPlatformServiceEx PlatformService { get; set; }
		IMetricsService MetricsService { get; set; }
		public ILockerService LockerService { get; set; }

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
			get { return _distanceTo; }
			set
			{
				SetProperty(ref _distanceTo, value);
			}
		}

		/// <summary>
		/// Read in seconds by IBeacon_OnExitedRange, because it is compared with TotalSeconds.
		/// </summary>
		public int _iBeaconExitThreshold
		{
			get
			{
				return _appSetup.iBeaconExitThreshold;
			}
		}

		public DelegateCommand SelectionChangedCommand
		{
			get
			{
				// Does nothing without an internet connection or while a load or navigation is
				// running.
				return _selectionChangedCommand ?? new DelegateCommand(async () =>
				{
					if (!await NetworkHelpers.HasInternetConnection() || IsBusy) {
						return;
					}

					if (SelectedItem != null && !string.IsNullOrEmpty(SelectedItem.LockerNumber))
					{
						//store selected item
						SelectedItemId = SelectedItem.LockerNumber;
						// Setting IsBusy makes refresh, paging, the range handlers and further
						// taps skip their work until navigation returns.
						IsBusy = true;
						UserDialogs.Instance.ShowLoading();
						await Task.Delay(100);

						var param = new NavigationParameters();
						// Passes a list copy of the groups, so later changes to LockerGroups do
						// not change what the detail page received.
						param.Add("LockerGroups", LockerGroups.ToList());
						param.Add("SelectedPackageId", SelectedItemId);
						param.Add("RefreshDetails", _refreshDetails);
						_refreshDetails = false;
						await NavigationManager.NavigateAsync(typeof(PackageDetailPage), param, this);
						UserDialogs.Instance.HideLoading();
						IsBusy = false;
						//clear selected item
						SelectedItem = null;
					}
				});
			}
		}

		public ICommand ItemTresholdReachedCommand
		{
			get
			{
				return new Command(async () =>
				{
					await ItemsTresholdReached();
				});
			}
		}
        #endregion

        #region Methods
        /// <summary>
        /// Runs after the container has set the [Import] properties; it prompts for location
        /// permission only while that permission is still unknown.
        /// </summary>
        [OnImportsSatisfied]
		public async void OnImportsSatisfied()
		{
			await PermissionHelpers.DisplayLocationPermissionWhenUnknown();
		}

		#region Lifecycle Function/Methods

		/// <summary>
		/// Only registers the beacon; ranging itself begins in StartRangingBeacon.
		/// </summary>
		public void OnAppearing()
		{
			CheckAndReqisterIBeacon();
		}

		public void OnDisappearing()
		{
		}

		#endregion
		public override async void OnNavigatedTo(INavigationParameters parameters)
		{
            DistanceColor = Color.White;
			// Clears the paging guard so a paging load that was interrupted cannot block later
			// threshold events.
			_tresholding = false;
			IsBusy = false;
			IsRefreshing = false;
			LockerAccessCode = UserPreference.LockerAccessCode;

			Lockers = new List<PersonalLocker>();
			LockerGroups = new ObservableCollection<LockerGroup>();
			if (AppCore.IsUserLoggedIn)
            {
				// Logged-out users see empty lists, because nothing is loaded for them.
				await LoadLockers(true, 1);
			}
        }
        #region Property
        public bool IsRefreshing
		{
			get { return _isRefreshing; }
			set { SetProperty(ref _isRefreshing, value); }
		}

		public ICommand RefreshCommand
		{
			get
			{
				return new Command(async () =>
				{
					if (IsBusy)
					{
						return;
					}

					IsRefreshing = true;
					// The backing field is typed as IList, so an ObservableCollection fits there
					// as well as a List.
					Lockers = new ObservableCollection<PersonalLocker>();
					// With a null argument this returns an empty collection, which clears the
					// grouped view.
					LockerGroups = LoadPackagesToGroups(null);
					allData = new List<PersonalLocker>();
					await LoadLockers(true, 1);
					IsRefreshing = false;
				});
			}
		}
		#endregion


		#region ListView Paging
		/// <summary>
		/// Loads the next page only when no page load or other busy work is running and more pages
		/// remain.
		/// </summary>
		async Task ItemsTresholdReached()
		{
			if (_tresholding)
			{
				return;
			}
			else if (IsBusy)
			{
				return;
			}
			if (CurrentPage >= TotalPages)
			{
				return;
			}
			_tresholding = true;
			// The page number is incremented before the call. For example, with CurrentPage 2 and
			// TotalPages 3, page 3 is loaded, and the next threshold event stops at 3 >= 3.
			await LoadLockers(true, ++CurrentPage);
			_tresholding = false;
		}
		public int CurrentPage { get; set; }

		public int TotalPages { get; set; }

		private bool _isRefreshing;
		private bool _tresholding;

		#endregion

		#region No Locker Message

		string _noPackageText;

		public string NoPackageText
		{
			get { return _noPackageText; }
			set { SetProperty(ref _noPackageText, value); }
		}
		#endregion
		
		#region Locker
		ObservableCollection<LockerGroup> _lockerGroups;
		public ObservableCollection<LockerGroup> LockerGroups
		{
			get { return _lockerGroups; }
			set
			{
				SetProperty(ref _lockerGroups, value);
			}
		}
		IList<PersonalLocker> _lockerPackages;
		/// <summary>
		/// The flat list that both beacon handlers iterate to update each locker's
		/// IsAirUnlockAvailable.
		/// </summary>
		IList<PersonalLocker> Lockers
		{
			get { return _lockerPackages; }
			set
			{
				SetProperty(ref _lockerPackages, value);
			}
		}

		private PersonalLocker _selectedItem;
		public PersonalLocker SelectedItem
		{
			get { return _selectedItem; }
			set
			{
				SetProperty(ref _selectedItem, value);
			}
		}

		string _lockerAccessCode;

		public string LockerAccessCode
		{
			get { return _lockerAccessCode; }
			set
			{
				SetProperty(ref _lockerAccessCode, value);
			}
        }

		public DelegateCommand ShowAccessCodeCommand
		{
			get
			{
				return _showAccessCodeCommand ?? new DelegateCommand(async () =>
				{
					await NavigationManager.NavigateModalAsync(typeof(MyAccessPage), null, null);
				});
			}
		}

		public DelegateCommand<PersonalLocker> RemoteOpenCommand
		{
			get
			{
				// Any exception while reading the item, such as a null argument, shows a localized
				// alert and sends its message to metrics.
				return _remoteOpenCommand ?? new DelegateCommand<PersonalLocker>(async (PersonalLocker selectedItem) =>
				{
					try
					{
						if (!selectedItem.IsAirUnlockAvailable)
						{
							return;
						}
					}
					catch (Exception ex)
					{
						var msg = AppResourceManager.GetString("RemoteOpenErrorMessage");
						var title = AppResourceManager.GetString("RemoteOpen");
						var ok = AppResourceManager.GetString("OK");
						UserDialogs.Instance.Alert(msg, title, ok);
						MetricsService.TrackEvent("MyLockers RemoteOpen Exception in " + ex.Message);
					}
				});
			}
		}
        #endregion

        /// <summary>
        /// Returns at once while IsBusy is set.
        /// </summary>
        public async Task LoadLockers(bool showLoading = true, int page = 1)
        {
            if (IsBusy)
            {
                return;
            }
        }

		/// <summary>
		/// Returns the list it receives, unchanged.
		/// </summary>
		IList<PersonalLocker> GetLockerPackages(IList<PersonalLocker> packages) 
		{
			return packages;
		}

        /// <summary>
        /// Groups by LockerBankName in order of first appearance; banks A, B, A give group A with
        /// two lockers, then group B with one. A null or empty input gives an empty collection.
        /// </summary>
        ObservableCollection<LockerGroup> LoadPackagesToGroups(IList<PersonalLocker> lockers = null)
        {
            if (lockers != null && lockers.Count > 0)
            {
                var _collectionGroups = new List<LockerGroup>();

				IList<IGrouping<string, PersonalLocker>> packageList = lockers.GroupBy(locker => locker.LockerBankName).ToList();

                foreach (IGrouping<string, PersonalLocker> group in packageList)
                {
					var lockerGroup = new LockerGroup(group.Key, new ObservableCollection<PersonalLocker>());

					foreach (PersonalLocker locker in group)
					{
						lockerGroup.Add(locker);
					}
					_collectionGroups.Add(lockerGroup);
				}

                if (_collectionGroups.Count > 0)
                    return new ObservableCollection<LockerGroup>(_collectionGroups);
            }

            return new ObservableCollection<LockerGroup>();
        }
		#endregion

		#region iBeacon setup
		public void CheckAndReqisterIBeacon()
		{
			// The callback only sets CanStartRanging; ranging is still started separately.
			PermissionHelpers.CheckAndReqisterIBeacon(BeaconConnector, () =>
			{
				CanStartRanging = true;
			}, true);
		}

		public void StartRangingBeacon()
		{

			if (!IsStartedRanging && CanStartRanging)
			{
				// Handlers are attached before StartRanging so the first updates reach them; the
				// detail view model starts its own ranging in the same step.
				BeaconConnector.UpdatedRange += IBeacon_OnUpdatedRange;
				BeaconConnector.ExitedRange += IBeacon_OnExitedRange;
				PackageDetailPageVM.StartRangingBeacon();
				BeaconConnector.StartRanging();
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
			// Cleared even when ranging was not running, so a later start attempt is not blocked.
			IsStartedRanging = false;
		}
		#endregion

		/// <summary>
		/// Returns true for every locker, so availability depends only on distance and network.
		/// </summary>
		public bool IsLockerReadyToOpen(PersonalLocker item) => true;

		#region Foregorund Scanning Method
		public async void IBeacon_OnUpdatedRange(List<SharedBeacon> beacons)
		{
			lastEnterTime = DateTime.Now;
			DistanceColor = Color.Transparent;
			try
			{
				if (IsBluetoothEnabled() &&
					Lockers != null && !IsBusy)
				{
					// The network is checked once per update, with notify set, and the result is
					// reused for every locker in the loop.
					var hasNetworkConnection = await NetworkHelpers.HasInternetConnection(notify: true);
					foreach (var item in Lockers)
					{
						if (item.CanRemoteOpen)
						{
							// A beacon matches a locker when both Major and Minor are equal; only
							// the first match is used.
							var packageBeacon = beacons.Where(x =>
								x.Major.Equals(item.BeaconDeviceMajor) &&
								x.Minor.Equals(item.BeaconDeviceMinor))
								.FirstOrDefault();
								
							if (packageBeacon != null)
							{
								var distance = packageBeacon.Distance;
								Debug.WriteLine("BeaconOnUpdatedRange: dist:" + distance);
								if (distance > 0)
								{
									// The value runs from 1 at distance zero down to 0 at twice
									// the range. With a range of 2.5, distance 1 gives (5 - 1) / 5
									// = 0.8, which is green. Distance 3 gives 0.4, which is red.
									// Distances past 5 give negative values. Both properties are
									// shared, so the last matched locker sets them.
									DistanceTo = (_beaconRangeDistance * 2 - distance) / (_beaconRangeDistance * 2);
									DistanceColor = DistanceTo > 0.5 ? Color.FromHex("#72bf44") : Color.Red;

									// With a range of 2.5, a distance of 2 allows air unlock and a
									// distance of 3 does not.
									if (distance > 0 && distance < _beaconRangeDistance)
									{
										item.IsAirUnlockAvailable = hasNetworkConnection && IsLockerReadyToOpen(item);
									}
									else
									{
										item.IsAirUnlockAvailable = false;
									}
								}
								else
								{
									// A non-positive distance turns the indicator yellow and
									// leaves the locker's availability as it was.
									DistanceColor = Color.Yellow;
								}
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
					// When Bluetooth is off or a load is running, every locker loses air unlock,
					// including lockers that cannot open remotely.
					DistanceColor = Color.White;
					foreach (var package in Lockers)
					{
						package.IsAirUnlockAvailable = false;
					}
					System.Diagnostics.Debug.WriteLine("No Bluetooth Connection");
				}
			}
			catch (Exception)
			{
			}
		}

		public void IBeacon_OnExitedRange()
		{
			DistanceColor = Color.Transparent;
			// With a threshold of 10, an exit reported 4 seconds after the last update is ignored
			// while Bluetooth is on. Otherwise, remote-open lockers lose air unlock.
			if ((DateTime.Now - lastEnterTime).TotalSeconds < _iBeaconExitThreshold &&
				IsBluetoothEnabled())
			{
				System.Diagnostics.Debug.WriteLine("Ignore ExitRegion");
				return;
			}
			else
			{
				try
				{
					if (Lockers != null && !IsBusy)
					{
						foreach (var package in Lockers)
						{
							if (package.CanRemoteOpen)
							{
								package.IsAirUnlockAvailable = false;
							}
						}
					}
				}
				catch (Exception)
				{
				}
			}
		}

		#endregion
	}
}
