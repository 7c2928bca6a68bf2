/*
 * View model for a page that shows one package's transaction history. When the page is navigated
 * to and the user is logged in, it takes the package from the navigation parameters, sets the page
 * title from that package, and fetches the package's transactions. Transactions are listed newest
 * first, and the first and last rows get line images. A loading dialog is shown while the fetch
 * runs. An IsBusy flag stops overlapping loads, and the response status can send the user back to
 * the main page.
 */
using Acr.UserDialogs;
using Calmeno.Library.Composition;
using Prism.Navigation;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Composition;
using SYBEZO.Core.Helpers;
using SYBEZO.Core.Interfaces;
using SYBEZO.Core.Models;

namespace SYBEZO.Core.ViewModels
{
    [ExportViewModel("HistoryItemPageVM")]
    [Export(typeof(IHistoryItemPageVM))]
    [Shared]
    public class HistoryItemPageVM : BaseNavigationViewModel, IExportViewModel, IHistoryItemPageVM
    {
        IAppCore _appCore;
        IPackageService _packageService;
        IUserService _userService;
        IUserPreferenceEx _userPreference;
        IPlatformServiceEx _platformService;
        IAppResourceManager _appResourceManager;
        INetworkHelpers _networkHelpers;

        private Package _selectedPackage;
        private ObservableCollection<PackageTransactionItem> _packageTransactions;

        [ImportingConstructor]
        public HistoryItemPageVM(IAppCore appCore, IPackageService packageService, IUserService userService, IUserPreferenceEx userPreference,
            IPlatformServiceEx platformService, IAppResourceManager appResourceManager, INetworkHelpers networkHelpers) : base(platformService)
        {
            _appCore = appCore;
            _packageService = packageService;
            _userService = userService;
            _userPreference = userPreference;
            _platformService = platformService;
            _appResourceManager = appResourceManager;
            _networkHelpers = networkHelpers;

            Title = appResourceManager.GetString("PackageHistory");
        }

        public Package SelectedPackage
        {
            get => _selectedPackage;
            // setTitle is passed as the change callback, so the page title follows the package
            // that is set here.
            set => SetProperty(ref _selectedPackage, value, setTitle, "SelectedPackage");
        }

        public ObservableCollection<PackageTransactionItem> PackageTransactions
        {
            get => _packageTransactions;
            set => SetProperty(ref _packageTransactions, value, "PackageTransactions");
        }

        /// <summary>
        /// A null package leaves the current title as it is (at first "PackageHistory"). A blank
        /// tracking number falls back to the "Package" resource text.
        /// </summary>
        void setTitle()
        {
            if (_selectedPackage != null)
            {
                var emptyTitle = _appResourceManager.GetString("Package");
                Title = !string.IsNullOrWhiteSpace(_selectedPackage.TrackingNumber) ? _selectedPackage.TrackingNumber : emptyTitle;
            }
        }

        public async Task LoadPackage()
        {
            // This runs before the guards, so the badge is cleared even when the load is skipped.
            _platformService.ClearNotificationBadge();

            try
            {
                // The busy check returns before ShowLoading, so a skipped call shows no dialog
                // that would need hiding.
                if (IsBusy)
                    return;

                if (SelectedPackage == null)
                    return;

                IsBusy = true;
                UserDialogs.Instance.ShowLoading(string.Empty);
                var hasInternet = await _networkHelpers.HasInternetConnection(true);
                if (!hasInternet)
                {
                    await Task.Delay(500);
                    IsBusy = false;
                    UserDialogs.Instance.HideLoading();
                    return;
                }

                var response = await _packageService.GetPackageTransactions(SelectedPackage.Id.ToString(), false);
                var redirectToLogin = false;

                // If the status check fails, PackageTransactions keeps its earlier value. The
                // redirect flag is still acted on below.
                if (CheckResponseStatus(response.StatusCode, out redirectToLogin))
                {
                    if (response.Data != null && response.Data.Count > 0)
                    {
                        PackageTransactions = new ObservableCollection<PackageTransactionItem>(response.Data.OrderByDescending(x => x.TransactionDate));
                        // The list is known to be non-empty here. With three items, the first gets
                        // the start image, the last gets the end image, and the middle item keeps
                        // its own Line value.
                        PackageTransactions.FirstOrDefault().Line = "line_start.png";
                        if (PackageTransactions.Count > 1)
                        {
                            PackageTransactions.LastOrDefault().Line = "line_end.png";
                        }
                        else if (PackageTransactions.Count == 1)
                        {
                            // With one item, this overwrites the start image set just above, so a
                            // lone row shows no line.
                            PackageTransactions[0].Line = "";
                        }
                    }
                    else
                    {
                        PackageTransactions = new ObservableCollection<PackageTransactionItem>();
                    }
                }

                await Task.Delay(300);
                IsBusy = false;
                UserDialogs.Instance.HideLoading();
                // The redirect comes after IsBusy is cleared and the dialog is hidden, so no
                // loading overlay is left open when the app moves to the main page.
                if ( redirectToLogin )
                {
                    await _appCore.GoToMainPage(redirectToLogin);
                }
            }
            catch (Exception)
            {
                IsBusy = false;
                UserDialogs.Instance.HideLoading();
            }
        }

        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            // The list is cleared first, so an earlier package's rows never show, and it stays
            // empty when no user is logged in. If the parameter is missing, SelectedPackage keeps
            // its earlier value on this shared instance and that package is reloaded.
            PackageTransactions = new ObservableCollection<PackageTransactionItem>();
            if (_appCore.IsUserLoggedIn)
            {
                if (parameters?.ContainsKey("SelectedPackage") ?? false)
                {
                    SelectedPackage = (Package)parameters["SelectedPackage"];
                }

                await LoadPackage();
            }
        }
    }
}
