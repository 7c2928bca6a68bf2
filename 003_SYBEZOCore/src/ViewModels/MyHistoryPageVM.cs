/*
 * Drives a paged, filterable and sortable list of archived packages, and opens a detail page for
 * the package the user picks. Every load goes through LoadPackages. It checks the connection,
 * turns the chosen sort option into a field name and a direction, and asks the package service for
 * one page of 25. It then either replaces the list (page 1) or appends to it (later pages).
 * Entering the page, by Prism navigation or by the shell event, resets the busy flags and loads
 * page 1 when a user is logged in, and scrolling near the end calls ItemsTresholdReached for the
 * next page. IsBusy is shared by loading, refreshing and selection, so only one of them runs at a
 * time.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Composition;
using System.Threading.Tasks;
using System.Windows.Input;
using Prism.Commands;
using Prism.Navigation;
using Xamarin.Forms;
using FluentValidation;

using Calmeno.Library.Composition;

using SYBEZO.Core.Mvvm;
using SYBEZO.Core.Interfaces;
using SYBEZO.Core.Models;
using SYBEZO.Core.Events;
using SYBEZO.Core.Helpers;
using SYBEZO.Core.Helpers.FluentValidators;

using Acr.UserDialogs;
using Newtonsoft.Json;

namespace SYBEZO.Core.ViewModels
{
    /// <summary>
    /// Exported for composition under the view-model name and the interface. Shared means one
    /// instance, so filter values, the list and paging state survive between visits to the page.
    /// </summary>
    [ExportViewModel("MyHistoryPageVM")]
    [Export(typeof(IMyHistoryPageVM))]
    [Shared]
    public class MyHistoryPageVM : BaseValidableViewModel, IExportViewModel, IMyHistoryPageVM
    {
        private IPackageService _packageService;
        private IUserService _userService;
        private IUserPreferenceEx _userPreference;
        private IPlatformServiceEx _platformService;
        private INetworkHelpers _networkHelpers;
        private IAppResourceManager _appResourceManager;
        private IAppCore _appCore;
        
        private int _itemTreshold;

        /// <summary>
        /// The filter and sort panels are kept mutually exclusive by ShowFilterCommand and
        /// ShowSortCommand, so at most one is open.
        /// </summary>
        private bool _isFilterPanelVisible;
        private bool _isSortPanelVisible;
        private bool _isCollectedChecked;
        private bool _isRecoveredChecked;
        private bool _isFlaggedChecked;
        private List<string> _orderOptions;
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
        /// Null until InitVM or the first page-1 load. Appending a later page relies on an earlier
        /// page-1 load having created it.
        /// </summary>
        private ObservableCollection<Package> _packageItems;
        private bool _isRefreshing;
        /// <summary>
        /// When true, the next ReInitialize keeps the current filter values instead of resetting
        /// them. ReInitialize always sets it back to false.
        /// </summary>
        private bool IsFromDetailPage = false;
        /// <summary>
        /// Set while a threshold-triggered load is running. OnNavigatedTo clears it, so a load that
        /// never finished cannot block scrolling on the next visit.
        /// </summary>
        private bool _tresholding = false;
        /// <summary>
        /// Holds the tracking number of the last package opened from the list.
        /// </summary>
        private string SelectedItemId;

        [ImportingConstructor]
        public MyHistoryPageVM(IMyHistoryValidator validator,
            IPackageService packageService,
            IUserService userService,
            IUserPreferenceEx userPreference,
            IPlatformServiceEx platformService,
            IAppResourceManager appResourceManager,
            INetworkHelpers networkHelpers,
            IAppCore appCore) : base(validator, platformService)
        {
            _userService = userService;
            _userPreference = userPreference;
            _platformService = platformService;
            _packageService = packageService;
            _networkHelpers = networkHelpers;
            _appResourceManager = appResourceManager;
            _appCore = appCore;

            Title = appResourceManager.GetString("MyHistory");

            ItemTreshold = 0;
            _isFilterPanelVisible = false;
            _isSortPanelVisible = false;
            // The order in which these four options are added defines their indexes 0 to 3.
            // LoadPackages and SortPackageItems map those indexes to a sort field and direction,
            // so reordering here changes what each option sorts by.
            var lastToFirstDropOff = appResourceManager.GetString("DropOffDateLastToFirst");
            var firstToLastDropOff = appResourceManager.GetString("DropOffDateFirstToLast");
            var lastToFirstTrackingNumber = appResourceManager.GetString("TrackingNumberLastToFirst");
            var firstToLasttrackingNumber = appResourceManager.GetString("TrackingNumberFirstToLast");
            OrderOptions = new List<string>();
            OrderOptions.Add(lastToFirstDropOff);
            OrderOptions.Add(firstToLastDropOff);
            OrderOptions.Add(lastToFirstTrackingNumber);
            OrderOptions.Add(firstToLasttrackingNumber);
            // Default sort is the first option, drop-off date last to first.
            SelectedOrder = OrderOptions.FirstOrDefault();

            // Arrival through the shell raises this event rather than a Prism navigation, so the
            // handler resets the filters and then runs the same load as OnNavigatedTo.
            appCore.EventAggregator.GetEvent<ShellNavigatedToHistoryEvent>().Subscribe(this.ShellNavigatedTo);

        }
        /// <summary>
        /// Gives the list an empty collection; until this or a page-1 load runs, PackageItems is
        /// null.
        /// </summary>
        public void InitVM()
        {
            PackageItems = new ObservableCollection<Package>();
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
        /// Resets the filters first, so the load started by OnNavigatedTo uses the default one-year
        /// range with all three status flags on.
        /// </summary>
        public void ShellNavigatedTo(string current)
        {
            ReInitialize();

            OnNavigatedTo(null);
        }
        /// <summary>
        /// Clears all three flags before loading, because LoadPackages returns at once while IsBusy
        /// is true and a flag left set by an interrupted earlier load would stop this one. Always
        /// starts again from page 1, replacing the list.
        /// </summary>
        public async override void OnNavigatedTo(INavigationParameters parameters)
        {
            _tresholding = false;
            IsBusy = false;
            IsRefreshing = false;
            if (this._appCore.IsUserLoggedIn)
            {
                await LoadPackages(1);
            }
        }

        #region Properties

        public bool IsFilterPanelVisible
        {
            get
            {
                return _isFilterPanelVisible;
            }
            set
            {
                SetProperty(ref _isFilterPanelVisible, value);
            }
        }
        public bool IsSortPanelVisible
        {
            get
            {
                return _isSortPanelVisible;
            }
            set
            {
                SetProperty(ref _isSortPanelVisible, value);
            }
        }
        public bool IsCollectedChecked
        {
            get
            {
                return _isCollectedChecked;
            }
            set
            {
                SetProperty(ref _isCollectedChecked, value);
            }
        }
        public bool IsRecoveredChecked
        {
            get
            {
                return _isRecoveredChecked;
            }
            set
            {
                SetProperty(ref _isRecoveredChecked, value);
            }
        }
        public bool IsFlaggedChecked
        {
            get
            {
                return _isFlaggedChecked;
            }
            set
            {
                SetProperty(ref _isFlaggedChecked, value);
            }
        }
        public List<string> OrderOptions
        {
            get
            {
                return _orderOptions;
            }
            set
            {
                SetProperty(ref _orderOptions, value);
            }
        }
        public DelegateCommand SelectionChangedCommand
        {
            get
            {
                // The command is built on each get and runs only when nothing else holds IsBusy
                // and a package is selected. It passes the package to the detail page under
                // "SelectedPackage". IsBusy stays set until navigation returns, which blocks loads
                // and further taps in the meantime; SelectedItem is then set back to null.
                return _selectionChangedCommand ?? (new DelegateCommand(async () =>
                {
                    if (!IsBusy)
                    {
                        if (SelectedItem != null)
                        {
                            var pkgId = SelectedItem.Id;
                            SelectedItemId = SelectedItem.TrackingNumber;
                            IsBusy = true;
                            UserDialogs.Instance.ShowLoading();
                            await Task.Delay(100);
                            var p = new NavigationParameters();
                            p.Add("SelectedPackage", SelectedItem);

                            await NavigationManager.NavigateAsync(typeof(Views.HistoryItemPage), p, this);
                            UserDialogs.Instance.HideLoading();
                            SelectedItem = null;
                            IsBusy = false;
                        }
                    }
                }));
            }
        }
        public Package SelectedItem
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
        public string SelectedOrder
        {
            get
            {
                return _selectedOrder;
            }
            set
            {
                SetProperty(ref _selectedOrder, value);
            }
        }
        public string SelectedOrderIndex
        {
            get
            {
                return _selectedOrderIndex;
            }
            set
            {
                SetProperty(ref _selectedOrderIndex, value);
            }
        }
        public string TrackingNumber
        {
            get
            {
                return _trackingNumber;
            }
            set
            {
                SetProperty(ref _trackingNumber, value);
            }
        }
        public string Courier
        {
            get
            {
                return _courier;
            }
            set
            {
                SetProperty(ref _courier, value);
            }
        }
        /// <summary>
        /// FromDate and ToDate stay at DateTime.MinValue until ReInitialize runs, and LoadPackages
        /// sends them as the date range.
        /// </summary>
        public DateTime FromDate
        {
            get
            {
                return _fromDate;
            }
            set
            {
                SetProperty(ref _fromDate, value);
            }
        }
        public DateTime ToDate
        {
            get
            {
                return _toDate;
            }
            set
            {
                SetProperty(ref _toDate, value);
            }
        }
        /// <summary>
        /// Page number of the last page that loaded successfully. It and TotalPages both start at
        /// 0, so the threshold command does nothing before the first successful load.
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
        public ObservableCollection<Package> PackageItems
        {
            get
            {
                return _packageItems;
            }
            set
            {
                SetProperty(ref _packageItems, value);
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
        #endregion Properties

        #region ICommand

        public ICommand ItemTresholdReachedCommand
        {
            get
            {
                // A new Command is created on each get. It forwards to ItemsTresholdReached, which
                // guards against overlapping loads.
                return new Command(async () =>
                {
                    await ItemsTresholdReached();
                });
            }
        }
        public ICommand ShowFilterCommand
        {
            get
            {
                // Toggles the filter panel and always closes the sort panel.
                return new Command(() =>
                {
                    IsFilterPanelVisible = !IsFilterPanelVisible;
                    IsSortPanelVisible = false;
                });
            }
        }
        public ICommand ShowSortCommand
        {
            get
            {
                // Mirror of ShowFilterCommand: toggles the sort panel and closes the filter panel.
                return new Command(() =>
                {
                    IsSortPanelVisible = !IsSortPanelVisible;
                    IsFilterPanelVisible = false;
                });
            }
        }
        public ICommand CollectedClickCommand
        {
            get
            {
                // The three click commands only flip their flag; the new value takes effect at the
                // next load, not immediately.
                return new Command(() =>
                {
                    IsCollectedChecked = !IsCollectedChecked;
                });
            }
        }
        public ICommand RecoveredClickCommand
        {
            get
            {
                return new Command(() =>
                {
                    IsRecoveredChecked = !IsRecoveredChecked;
                });
            }
        }
        public ICommand FlaggedClickCommand
        {
            get
            {
                return new Command(() =>
                {
                    IsFlaggedChecked = !IsFlaggedChecked;
                });
            }
        }
        public ICommand FilterCommand
        {
            get
            {
                // Applies the current filter and sort by loading page 1. The panels close only
                // after the load has finished or returned early.
                return new Command(async () =>
                {
                    await LoadPackages(1);
                    IsFilterPanelVisible = false;
                    IsSortPanelVisible = false;
                });
            }
        }
        public ICommand ResetFilterCommand
        {
            get
            {
                // Restores the default filters (unless IsFromDetailPage is set) but keeps the
                // chosen sort order, then reloads page 1.
                return new Command(async () =>
                {
                    ReInitialize();
                    await LoadPackages(1);
                    IsFilterPanelVisible = false;
                });
            }
        }
        public ICommand ResetSorterCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // Restores the default sort while keeping the filters as they are.
                    SelectedOrder = OrderOptions.FirstOrDefault();
                    await LoadPackages(1);
                    IsSortPanelVisible = false;
                });
            }
        }
        public ICommand RefreshCommand
        {
            get
            {
                // The list is emptied before loading. If LoadPackages then returns early because
                // of invalid input or no connection, the list stays empty, and when offline the
                // no-package text is shown.
                return new Command(async () =>
                {
                    if (IsBusy)
                        return;

                    IsRefreshing = true;
                    PackageItems = new ObservableCollection<Package>();
                    await LoadPackages(1);
                    IsRefreshing = false;
                });
            }
        }
        #endregion ICommand

        #region Methods

        /// <summary>
        /// _tresholding stops overlapping calls while the list fires the threshold event repeatedly
        /// during one scroll. LoadPackages advances CurrentPage only when the page loads, so a
        /// load that fails or is skipped asks for the same page again.
        /// </summary>
        private async Task ItemsTresholdReached()
        {
            if (_tresholding)
            {
                return;
            }
            // Example: CurrentPage 2 with TotalPages 5 requests page 3, while at CurrentPage 5
            // nothing is requested.
            if (IsBusy || CurrentPage >= TotalPages)
            {
                return;
            }
            _tresholding = true;
            var currentPage = CurrentPage + 1;
            await LoadPackages(currentPage);
            _tresholding = false;
        }
        public void ReInitialize()
        {
            // Otherwise the filter covers the last year up to now, with all three status flags on
            // and an empty tracking number and courier.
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
        public async Task LoadPackages(int page = 1)
        {
            // Runs on every call, before the busy and validity checks, so even a skipped load
            // clears the badge.
            _platformService.ClearNotificationBadge();

            if (IsBusy)
                return;

            // IsValid uses the validator passed to the base class. An invalid filter stops the
            // load before the loading dialog appears.
            var v = IsValid();

            if (!v)
                return;

            UserDialogs.Instance.ShowLoading("");

            IsBusy = true;

            try
            {
                NoPackageText = string.Empty;
                // When offline, the no-package text is shown only if nothing is listed yet, so an
                // existing list stays visible. Nothing is fetched and the paging state is
                // unchanged.
                if (!await _networkHelpers.HasInternetConnection(true))
                {
                    if (PackageItems == null || PackageItems.Count <= 0)
                    {
                        var listLoadErrorMessage = _appResourceManager.GetString("NoPackageAvailable");
                        NoPackageText = listLoadErrorMessage;
                    }
                    await Task.Delay(500);

                    UserDialogs.Instance.HideLoading();
                    IsBusy = false;
                    return;
                }

                // These defaults apply when SelectedOrder is not in OrderOptions, because IndexOf
                // then gives -1 and no case matches. Direction 1 is used for the last-to-first
                // options and 0 for first-to-last.
                var orderBy = "DropOffTimeUtc";
                int orderDirection = 0;
                var selectedOrderIndex = OrderOptions.IndexOf(SelectedOrder);

                switch (selectedOrderIndex)
                {
                    case 0: // Drop off date: last to first
                        orderBy = "DropOffTimeUtc";
                        orderDirection = 1;
                        break;
                    case 1: // Drop off date: first to last
                        orderBy = "DropOffTimeUtc";
                        orderDirection = 0;
                        break;
                    case 2: // Tracking Number: last to first
                        orderBy = "TrackingNumber";
                        orderDirection = 1;
                        break;
                    case 3: // Tracking Number: first to last
                        orderBy = "TrackingNumber";
                        orderDirection = 0;
                        break;
                }


                // The upper bound sent is one day after ToDate, so a ToDate of day 10 at 14:00 is
                // sent as day 11 at 14:00. Page size is fixed at 25, so TotalPages counts pages of
                // 25.
                var pkgResponse = await _packageService.GetArchivedPackages(TrackingNumber, Courier, FromDate, ToDate.AddDays(1), IsCollectedChecked, IsRecoveredChecked, IsFlaggedChecked,
                    orderBy, orderDirection, page, 25, false);
                var redirectToLogin = false;
                // CheckResponseStatus comes from the base class. It decides whether the response
                // is usable and also reports whether the user must be sent to login. The list and
                // paging state change only when it returns true.
                if (CheckResponseStatus(pkgResponse.StatusCode, out redirectToLogin))
                {
                    // Later pages append to the current collection, so scrolling extends the list.
                    // An empty later page adds nothing but still updates the paging values.
                    if (page > 1)
                    {
                        if (pkgResponse.Data != null && pkgResponse.Data.Count > 0)
                        {
                            foreach (var item in pkgResponse.Data)
                            {
                                PackageItems.Add(item);
                            }
                        }
                    }
                    else
                    {
                        // Page 1 replaces the collection, using an empty one when no data comes
                        // back, so results from earlier filters do not remain.
                        if (pkgResponse.Data != null && pkgResponse.Data.Count > 0)
                        {
                            PackageItems = new ObservableCollection<Package>(pkgResponse.Data);
                        }
                        else
                        {
                            PackageItems = new ObservableCollection<Package>();
                        }
                    }
                    // Example: after page 1 returns TotalPages 3, scrolling can load pages 2 and 3
                    // and then stops.
                    TotalPages = pkgResponse.TotalPages;
                    CurrentPage = page;
                }

                await Task.Delay(300);

                // Set after every completed request, whether or not data came back; it was cleared
                // at the start of the load.
                var noPackageAvailableText = _appResourceManager.GetString("NoPackageAvailable");
                NoPackageText = noPackageAvailableText;

                // The loading dialog is hidden before going to the main page, and GoToMainPage
                // receives the flag from CheckResponseStatus.
                if (redirectToLogin)
                {
                    UserDialogs.Instance.HideLoading();
                    await _appCore.GoToMainPage(redirectToLogin);
                }

                IsBusy = false;
            }
            catch (Exception)
            {
                // Reset here too, or later loads, refreshes and selections would return early.
                IsBusy = false;
            }
            // Reached after both the normal and the exception path, so the loading dialog is
            // hidden in both. On the offline path it was already hidden before returning.
            UserDialogs.Instance.HideLoading();
        }
        /// <summary>
        /// Reorders the packages already in memory, without a request, using the same index mapping
        /// as LoadPackages. A null or empty list is left untouched. If SelectedOrder is not found,
        /// no case matches and the list is replaced by the empty collection.
        /// </summary>
        private void SortPackageItems()
        {
            if (PackageItems == null || PackageItems.Count <= 0)
                return;
            var sorter = new ObservableCollection<Package>();
            var selectedOrderIndex = OrderOptions.IndexOf(SelectedOrder);
            switch (selectedOrderIndex) 
            {
                case 0:
                    sorter = new ObservableCollection<Package>(PackageItems.OrderByDescending(x => x.DropOffTimeUtc));
                    break;
                case 1:
                    sorter = new ObservableCollection<Package>(PackageItems.OrderBy(x => x.DropOffTimeUtc));
                    break;
                case 2:
                    sorter = new ObservableCollection<Package>(PackageItems.OrderByDescending(x => x.TrackingNumber));
                    break;
                case 3:
                    sorter = new ObservableCollection<Package>(PackageItems.OrderBy(x => x.TrackingNumber));
                    break;
            }

            PackageItems = sorter;
        }
        #endregion Methods
    }
}
