/*
 * Lists the user's archived packages page by page, with filters and a choice of four sort orders,
 * and opens a detail page when a package is selected. LoadPackages is the one path to the package
 * service: page 1 replaces PackageItems and later pages, requested as the list reaches its
 * threshold, are appended. Navigation and the shell tab event both reset the busy flags, start an
 * empty list and reload when a user is logged in. IsBusy is the shared guard: loading, selection,
 * refresh and the threshold handler all check it, so a request that arrives while one is running
 * is dropped.
 */
using Acr.UserDialogs;
using Prism.Commands;
using Prism.Navigation;
using System;
using System.Collections.Generic;
using System.Composition;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using SYBEZO.Core.Events;
using SYBEZO.Core.Helpers;
using SYBEZO.Core.Helpers.FluentValidators;
using SYBEZO.Core.Interfaces;
using SYBEZO.Core.Models;
using SYBEZO.Core.Mvvm;
using SYBEZO.Core.Views;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SYBEZO.Core.ViewModels
{
    [Calmeno.Library.Composition.ExportViewModel("LockerHistoryPageVM")]
    [Export(typeof(ILockerHistoryPageVM)), Shared]
    public class LockerHistoryPageVM : BaseValidableViewModel, Calmeno.Library.Composition.IExportViewModel, ILockerHistoryPageVM
    {
        #region Fields
        private IPackageService _packageService;   
        private IUserService _userService;
        private IUserPreferenceEx _userPreference;
        private IPlatformServiceEx _platformService;
        private INetworkHelpers _networkHelpers;
        IAppResourceManager _appResourceManager;
        private IAppCore _appCore;
        /// <summary>
        /// Bound through ItemTreshold and set to 0 in the constructor.
        /// </summary>
        private int _itemTreshold;
        private bool _isFilterPanelVisible, _isSortPanelVisible, _isCollectedChecked, _isRecoveredChecked, _isFlaggedChecked;
        private List<string> _orderOptions;
        /// <summary>
        /// While false, ReInitialize resets every filter; ReInitialize sets it back to false after
        /// each call, so it only spares the filters once.
        /// </summary>
        bool IsFromDetailPage;
        private Package _selectedItem;
        private DelegateCommand _selectionChangedCommand;

        private string _selectedOrder;
        private string _selectedOrderIndex;
        private string _trackingNumber;
        private string _courier;
        private DateTime _fromDate;
        private DateTime _toDate;
        private string _noPackageText;
        /// <summary>
        /// Holds the tracking number of the package last opened from the list.
        /// </summary>
        private string SelectedItemId;
        /// <summary>
        /// Set while ItemsTresholdReached is fetching a further page, so repeated threshold events
        /// do not start a second request for the same page.
        /// </summary>
        private bool _tresholding = false;
        private bool _isRefreshing;
        private System.Collections.ObjectModel.ObservableCollection<Package> _packageItems;
        #endregion


        #region Constructor (root level)

        [ImportingConstructor]
        public LockerHistoryPageVM(
           ILockerHistoryValidator validator,
           IPackageService packageService,
           IUserService userService,
           IUserPreferenceEx userPreference,
           IPlatformServiceEx platformService,
           IAppResourceManager appResourceManager,
           INetworkHelpers networkHelpers,
           IAppCore appCore
        )
           : base(validator, platformService)
        {
            _userService = userService;
            _userPreference = userPreference;
            _platformService = platformService;
            _packageService = packageService;
            _networkHelpers = networkHelpers;
            _appResourceManager = appResourceManager;
            _appCore = appCore;

            // OrderOptions must keep this order of four entries, because LoadPackages and
            // SortPackageItems both map the selection by its position: 0 and 1 sort by drop-off
            // time, 2 and 3 by tracking number.
            Title = appResourceManager.GetString("LockerHistory");
            ItemTreshold = 0;
            _isFilterPanelVisible = false;
            _isSortPanelVisible = false;
            var lastDropoff = appResourceManager.GetString("DropOffDateLastToFirst");
            var firstDropoff = appResourceManager.GetString("DropOffDateFirstToLast");
            var lastTrackingnumber = appResourceManager.GetString("TrackingNumberLastToFirst");
            var firstTrackingnumber = appResourceManager.GetString("TrackingNumberFirstToLast");
            OrderOptions = new List<string>();
            OrderOptions.Add(lastDropoff);
            OrderOptions.Add(firstDropoff);
            OrderOptions.Add(lastTrackingnumber);
            OrderOptions.Add(firstTrackingnumber);

            // The first option is the default order, and ResetSorterCommand returns to it.
            SelectedOrder = OrderOptions.FirstOrDefault();

            // The shell tab event calls ShellNavigatedTo, which resets the filters and reloads
            // just like a navigation to the page.
            appCore.EventAggregator.GetEvent<ShellNavigatedToLockerHistoryEvent>().Subscribe(ShellNavigatedTo);
        }

        public void InitVM()
        {
            PackageItems = new System.Collections.ObjectModel.ObservableCollection<Package>();
        }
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
        #region Shell Tabbar navigation attempt
        /// <summary>
        /// The event payload is not used; the filters are reset before the load so it starts from
        /// the default range and statuses.
        /// </summary>
        public void ShellNavigatedTo(string current)
        {
            ReInitialize();
            OnNavigatedTo(null);
        }
        #endregion

        #region Navigation
        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            // These flags are cleared first so that a load left unfinished earlier cannot leave
            // IsBusy set and make LoadPackages return without fetching.
            _tresholding = false;
            IsBusy = false;
            IsRefreshing = false;
            // A new empty collection is bound before loading, so the page never shows the previous
            // visit's items while the first page loads.
            InitVM();
            if (_appCore.IsUserLoggedIn)
            {
                await LoadPackages();
            }
        }


        #endregion
        public bool IsFilterPanelVisible
        {
            get => _isFilterPanelVisible;
            set => SetProperty(ref _isFilterPanelVisible, value);
        }
        public bool IsSortPanelVisible
        {
            get => _isSortPanelVisible;
            set => SetProperty(ref _isSortPanelVisible, value);
        }
        public bool IsCollectedChecked
        {
            get => _isCollectedChecked;
            set => SetProperty(ref _isCollectedChecked, value);
        }
        public bool IsRecoveredChecked
        {
            get => _isRecoveredChecked;
            set => SetProperty(ref _isRecoveredChecked, value);
        }
        public bool IsFlaggedChecked
        {
            get => _isFlaggedChecked;
            set => SetProperty(ref _isFlaggedChecked, value);
        }

        public List<string> OrderOptions
        {
            get => _orderOptions;
            set => SetProperty(ref _orderOptions, value);
        }

        /// <summary>
        /// Each selection goes through a short loading delay and navigation to HistoryItemPage with
        /// the package under the key "SelectedPackage". Afterwards SelectedItem is cleared, so the
        /// same package can be selected again as a change, and the null check makes the callback
        /// raised by that clearing do nothing.
        /// </summary>
        public DelegateCommand SelectionChangedCommand => _selectionChangedCommand ??
           new DelegateCommand(async () =>
           {
               if (IsBusy) { return; }
               if (SelectedItem != null)
               {
                   SelectedItemId = SelectedItem.TrackingNumber;

                   IsBusy = true;
                   UserDialogs.Instance.ShowLoading();
                   await Task.Delay(100);

                   var navigationParam = new NavigationParameters();
                   navigationParam.Add("SelectedPackage", SelectedItem);
                   await NavigationManager.NavigateAsync(typeof(HistoryItemPage), navigationParam, this);
                   UserDialogs.Instance.HideLoading();
                   SelectedItem = null;
                   IsBusy = false;
               }
           });

        public Package SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                SetProperty(ref _selectedItem, value);             
            }
        }

        public string SelectedOrder
        {
            get => _selectedOrder;
            set => SetProperty(ref _selectedOrder, value);
        }

        public string SelectedOrderIndex
        {
            get => _selectedOrderIndex;
            set => SetProperty(ref _selectedOrderIndex, value);
        }

        public string TrackingNumber
        {
            get => _trackingNumber;
            set => SetProperty(ref _trackingNumber, value);
        }

        public string Courier
        {
            get => _courier;
            set => SetProperty(ref _courier, value);
        }

        public DateTime FromDate
        {
            get => _fromDate;
            set => SetProperty(ref _fromDate, value);
        }

        public DateTime ToDate
        {
            get => _toDate;
            set => SetProperty(ref _toDate, value);
        }

        /// <summary>
        /// CurrentPage and TotalPages raise no change notifications; they are only read by
        /// ItemsTresholdReached to decide whether another page exists.
        /// </summary>
        public int CurrentPage { get; set; }

        public int TotalPages { get; set; }

        public string NoPackageText
        {
            get => _noPackageText;
            set => SetProperty(ref _noPackageText, value);
        }

        public System.Collections.ObjectModel.ObservableCollection<Package> PackageItems
        {
            get => _packageItems;
            set => SetProperty(ref _packageItems, value);
        }
        #region Bool bindings
        public bool IsRefreshing
        {
            get { return _isRefreshing; }
            set { SetProperty(ref _isRefreshing, value); }
        }
        #endregion
        #endregion
        #region Commands

        public ICommand ItemTresholdReachedCommand => new Command(async () =>
        {
            await ItemsTresholdReached();
        });

        /// <summary>
        /// The two panels exclude each other: opening or closing one always hides the other.
        /// </summary>
        public ICommand ShowFilterCommand => new Command(() =>
        {
            IsFilterPanelVisible = !IsFilterPanelVisible;
            IsSortPanelVisible = false;
        });
        public ICommand ShowSortCommand => new Command(() =>
        {
            IsSortPanelVisible = !IsSortPanelVisible;
            IsFilterPanelVisible = false;
        });

        public ICommand CollectedClickCommand => new Command(() =>
        {
            IsCollectedChecked = !IsCollectedChecked;
        });
        public ICommand RecoveredClickCommand => new Command(() =>
        {
            IsRecoveredChecked = !IsRecoveredChecked;
        });
        public ICommand FlaggedClickCommand => new Command(() =>
        {
            IsFlaggedChecked = !IsFlaggedChecked;
        });

        /// <summary>
        /// Filtering always restarts from page 1, so the list is replaced rather than appended.
        /// </summary>
        public ICommand FilterCommand => new Command(async () =>
        {
            await LoadPackages(1);
            IsFilterPanelVisible = false;
            IsSortPanelVisible = false;
        });
        /// <summary>
        /// Resets the filter fields to their defaults and reloads; only the filter panel is closed
        /// here.
        /// </summary>
        public ICommand ResetFilterCommand => new Command(async () =>
        {
            ReInitialize();
            await LoadPackages();
            IsFilterPanelVisible = false;
        });
        public ICommand ResetSorterCommand => new Command(async () =>
        {
            SelectedOrder = OrderOptions.FirstOrDefault();
            await LoadPackages(1);
            IsSortPanelVisible = false;
        });

        /// <summary>
        /// The list is emptied before the reload, so if LoadPackages returns early (validation
        /// fails or there is no connection) the list stays empty.
        /// </summary>
        public ICommand RefreshCommand => new Command(async () =>
        {
            if (IsBusy)
            {
                return;
            }

            IsRefreshing = true;
            PackageItems = new System.Collections.ObjectModel.ObservableCollection<Package>();
            await LoadPackages(1);
            IsRefreshing = false;
        });
        #endregion

        #region Methods
        /// <summary>
        /// Fetches the page after CurrentPage unless a fetch is running or all pages are loaded.
        /// Example: CurrentPage 2 and TotalPages 3 requests page 3; once it loads, CurrentPage is 3
        /// and later threshold events return at once.
        /// </summary>
        private async Task ItemsTresholdReached()
        {
            if (_tresholding || IsBusy || CurrentPage >= TotalPages)
            {
                return;
            }

            _tresholding = true;
            // LoadPackages moves CurrentPage to the requested page only when the response status
            // is accepted, so a page that did not load is asked for again.
            var ctr = CurrentPage + 1;
            await LoadPackages(ctr);
            _tresholding = false;
        }
        /// <summary>
        /// Default filter: empty tracking number and courier, the last year up to now, and all
        /// three status boxes ticked.
        /// </summary>
        public void ReInitialize()
        {
            if (!IsFromDetailPage)
            {
                TrackingNumber = string.Empty;
                Courier = string.Empty;
                FromDate = DateTime.Now.AddYears(-1);
                ToDate = DateTime.Now;                
                IsCollectedChecked = true;
                IsRecoveredChecked = true;
                IsFlaggedChecked = true;
            }
            IsFromDetailPage = false;
        }

        /// <summary>
        /// The validator passed to the base class gates every load; when IsValid fails nothing is
        /// fetched and the loading dialog is never shown.
        /// </summary>
        public async Task LoadPackages(int page = 1)
        {
            _platformService.ClearNotificationBadge();
            if (IsBusy || !IsValid()) return;

            UserDialogs.Instance.ShowLoading("");
            IsBusy = true;
            try
            {
                NoPackageText = string.Empty;
                // Offline handling: the no-package text is set only when nothing is listed yet, so
                // items already loaded stay visible. This path hides the loading dialog itself
                // because the return skips the call at the end of the method.
                if (!await _networkHelpers.HasInternetConnection(true))
                {
                    if (PackageItems == null || PackageItems.Count <= 0)
                    {
                        var noPackageAvailable = _appResourceManager.GetString("NoPackageAvailable");
                        NoPackageText = noPackageAvailable;
                    }

                    await Task.Delay(500);
                    UserDialogs.Instance.HideLoading();
                    IsBusy = false;

                    return;
                }

                // These defaults remain if SelectedOrder is not found in OrderOptions (IndexOf
                // gives -1), giving drop-off time with sort value 0.
                string order = "DropOffTimeUtc";
                int sortOrder = 0;

                var selectedOrderIndex = OrderOptions.IndexOf(SelectedOrder);

                switch (selectedOrderIndex)
                {
                    // Sort value 1 pairs with the descending order that SortPackageItems uses for
                    // the same index, and 0 with ascending.
                    case 0:
                        order = "DropOffTimeUtc";
                        sortOrder = 1;
                        break;
                    case 1:
                        order = "DropOffTimeUtc";
                        sortOrder = 0;
                        break;
                    case 2:
                        order = "TrackingNumber";
                        sortOrder = 1;
                        break;
                    case 3:
                        order = "TrackingNumber";
                        sortOrder = 0;
                        break;
                }

                // The upper bound sent is one day after ToDate: a ToDate of 10 March 14:00 goes
                // out as 11 March 14:00, so packages dropped off later on the chosen end day still
                // fall inside the range passed. Pages hold 25 items.
                var response = await _packageService
                    .GetArchivedPackages(TrackingNumber,
                        Courier,
                        FromDate,
                        ToDate.AddDays(1),
                        IsCollectedChecked,
                        IsRecoveredChecked,
                        IsFlaggedChecked,
                        order,
                        sortOrder,
                        page,
                        25,
                        false);

                bool redirectToLogin = false;
                // The list and the page counters change only for an accepted status; otherwise
                // PackageItems, CurrentPage and TotalPages keep their values.
                if (CheckResponseStatus(response.StatusCode, out redirectToLogin))
                {
                    // Later pages are appended to the bound collection so the list grows in place;
                    // page 1 binds a new collection, empty when the response has no data.
                    if (page > 1)
                    {
                        if (response.Data != null && response.Data.Count > 0)
                        {
                            foreach (Package item in response.Data)
                            {
                                PackageItems.Add(item);
                            }
                        }
                    }
                    else
                    {
                        if (response.Data != null && response.Data.Count > 0)
                            PackageItems = new System.Collections.ObjectModel.ObservableCollection<Package>(response.Data);
                        else PackageItems = new System.Collections.ObjectModel.ObservableCollection<Package>();
                    }
                    TotalPages = response.TotalPages;
                    CurrentPage = page;
                }
                await Task.Delay(300);
                // The no-package text is set after every attempt, whatever the status.
                var noPackageAvailable2 = _appResourceManager.GetString("NoPackageAvailable");
                NoPackageText = noPackageAvailable2;

                // When the status check asks for a login, the loading dialog is hidden first, then
                // the app goes to its main page.
                if (redirectToLogin)
                {
                    UserDialogs.Instance.HideLoading();
                    await _appCore.GoToMainPage(redirectToLogin);
                }
                IsBusy = false;
            }
            catch (Exception)
            {
                IsBusy = false;
            }
            UserDialogs.Instance.HideLoading();
        }

        /// <summary>
        /// Reorders the items already loaded, without a service call, with the same index mapping
        /// as LoadPackages; tracking numbers are ordered with the default string comparison.
        /// </summary>
        private void SortPackageItems()
        {
            // With no items there is nothing to sort, so the current collection is kept.
            if( PackageItems == null || PackageItems.Count <= 0) { return; }

            System.Collections.ObjectModel.ObservableCollection<Package> sortedItems = new System.Collections.ObjectModel.ObservableCollection<Package>();

            switch (OrderOptions.IndexOf(SelectedOrder))
            {
                case 0:
                    sortedItems = new System.Collections.ObjectModel.ObservableCollection<Package>(PackageItems.OrderByDescending(x => x.DropOffTimeUtc));

                    break;
                case 1:
                    sortedItems = new System.Collections.ObjectModel.ObservableCollection<Package>(PackageItems.OrderBy(x => x.DropOffTimeUtc));

                    break;
                case 2:
                    sortedItems = new System.Collections.ObjectModel.ObservableCollection<Package>(PackageItems.OrderByDescending(x => x.TrackingNumber));

                    break;
                case 3:

                    sortedItems = new System.Collections.ObjectModel.ObservableCollection<Package>(PackageItems.OrderBy(x => x.TrackingNumber));

                    break;
            }

            // A new collection is bound rather than the old one being reordered, so the view
            // receives one change notification for the whole list.
            PackageItems = sortedItems;
        }

        #endregion
    }
}
