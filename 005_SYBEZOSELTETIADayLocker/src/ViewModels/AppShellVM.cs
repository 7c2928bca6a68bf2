/*
 * Backs the app's Shell: the constructor fills title, icon, version text and an empty company logo
 * from resources, then subscribes to theme updates that swap in the core's logo bytes. Shell
 * navigation callbacks are filtered for duplicates and turned into per-route events for the
 * package, history and locker tabs, published only for authenticated users. The flyout menu
 * command closes the flyout and opens modal pages or signs out, with a flag dropping taps while
 * one navigation is running.
 */
using System;
using Calmeno.Library.Composition;
using System.Collections.Generic;
using System.Threading.Tasks;
using Prism.Commands;
using Prism.Events;
using Prism.Navigation;
using SYBEZO.Core;
using SYBEZO.Core.Interfaces;
using SYBEZO.Core.Mvvm;
using SYBEZO.Core.Services;
using SYBEZO.Core.ViewModels;
using SYBEZO.Core.Views;
using SYBEZO.Core.Events;
using Xamarin.Forms;
using System.Composition;

namespace SYBEZO.SELTETIA.DayLocker.ViewModels
{
    [ExportViewModel(nameof(AppShellVM))]
    [Shared]
    public class AppShellVM: BaseViewModel, IAppShellVM
    {
        public IAppCore AppCore { get; set; }
        public IAppResourceManager _appResourceManager { get; set; }

        [Import]
        public IAppSetupEx AppSetup { get; set; }

        [Import]
        public IAuthenticationServiceEx AuthenticationService { get; set; }

        [Import]
        public IUserPreferenceEx UserPreference { get; set; }

        [Import]
        public IMyReservationsPageVM MyReservationsPageVM { get; set; }

        [Import]
        public IMyHistoryPageVM MyHistoryPageVM { get; set; }

        [Import]
        public IMyProfilePageVM MyProfilePageVM { get; set; }

        private byte[] _companyLogo;
        public byte[] CompanyLogo
        {
            get 
            { 
                return _companyLogo; 
            }
            set 
            { 
                // The two visibility flags derive from the logo length, so both are re-raised
                // whenever it changes.
                SetProperty(ref _companyLogo, value, () => 
                {
                    RaisePropertyChanged("IsCompanyLogoVisible");
                    RaisePropertyChanged("IsDefaultLogoVisible");
                }); 
            }
        }

        public bool IsCompanyLogoVisible
        {
            // Reads Length directly, so CompanyLogo must stay non-null; the constructor's empty
            // array keeps this true before any theme update.
            get { return CompanyLogo.Length > 0; }
        }

        public bool IsDefaultLogoVisible
        {
            get { return CompanyLogo.Length == 0; }
        }

        string _versionNumber;
        public string VersionNumber
        {
            get { return _versionNumber; }
            set { SetProperty(ref _versionNumber, value, ()=> { RaisePropertyChanged("CompanyLogo"); });}
        }

        public bool ShowPoweredBy {get; private set;}

        [ImportingConstructor]
        public AppShellVM(IAppSetupEx appSetup, IPlatformServiceEx platformService, IAppResourceManager appResourceManager, IAppCore appCore) : base(platformService)
        {
            // The powered-by line is shown for every app type except NetReserve.
            ShowPoweredBy = appSetup.AppType != AppType.NetReserve;

            _appResourceManager = appResourceManager;
            AppCore = appCore;
            Title = appResourceManager.GetString("AppName");
           
            IconSource = appResourceManager.GetString("AppMenuIcon");  

            // The Version resource is used as a format string with the platform version at {0}; if
            // it is missing, the key "Version" comes back and is shown unchanged.
            VersionNumber = string.Format(appResourceManager.GetString("Version"),  platformService.GetVersionNumber());

            CompanyLogo = new byte[0];
            appCore.EventAggregator.GetEvent<ThemeUpdateMessageChangedEvent>().Subscribe(ThemeUpdateMessageChanged);
        }

        public void ThemeUpdateMessageChanged(string current)
        {
            // Logos of 100 bytes or fewer count as absent: an 80-byte array becomes empty, so
            // IsDefaultLogoVisible turns true, while a 5000-byte one is shown as is.
            if (AppCore.CompanyLogoBytes.Length <= 100)
            {
                CompanyLogo = new byte[0];
            }
            else
            {
                CompanyLogo = AppCore.CompanyLogoBytes;
            }
        }

        public IList<ShellSection> GetLockerFlyoutItems()
        {
            // No extra flyout sections are added; the list is always empty.
            return new List<ShellSection>();
        }
         
        private string _current = null;
        public void OnNavigated(ShellNavigatedEventArgs args)
        {
            // When app started, the navigation is actually called twice. We don't want tp process duplicate event.
            string toLocation = args.Current?.Location.ToString();
            // When the current location is null, toLocation is null here; Equals is called on
            // _current, which is non-null only after a prior navigation.
            if (_current != null && _current.Equals(toLocation))
            {
                return;
            }

            // Stored before the route filter below, so a repeated event for any location,
            // published or not, is dropped.
            _current = toLocation;

            var fromLocation = args.Previous?.Location.ToString();
            // Also skips a navigation whose previous and current locations are the same, and an
            // empty or null target.
            if (!string.IsNullOrEmpty(toLocation) && !toLocation.Equals(fromLocation))
            {
                // Only these three root routes raise events; all others, such as //login, are
                // ignored.
                if (toLocation == "//package" || 
                    toLocation == "//history" ||
                    toLocation == "//locker")
                {
                    PublishEvent(toLocation);
                }
            }
        }

        private void PublishEvent(string current)
        {
            // A null AuthenticationService compares as not true, so nothing is published then, as
            // with a signed-out user.
            if (AuthenticationService?.IsUserAuthenticated() == true)
            {
                switch (current)
                {
                    case "//package":
                        AppCore.EventAggregator.GetEvent<ShellNavigatedToPackageEvent>().Publish(current);
                        break;
                    case "//history":
                        AppCore.EventAggregator.GetEvent<ShellNavigatedToHistoryEvent>().Publish(current);
                        break;
                    case "//locker":
                        AppCore.EventAggregator.GetEvent<ShellNavigatedToLockerEvent>().Publish(current);
                        break;
                }
            }
        }

        private DelegateCommand<string> _openPageCommand;
        public DelegateCommand<string> OpenPageCommand
        {
            // The string parameter is matched against the case labels in OnOpenPage; an unknown
            // value navigates nowhere.
            get { return _openPageCommand ?? (new DelegateCommand<string>(async (param) => { await OnOpenPage(param); })); }
        }

        /// <summary>
        /// Guards against overlapping navigations from rapid taps; it is set and cleared only in
        /// OnOpenPage.
        /// </summary>
        private bool _inProgress = false;

        private async Task OnOpenPage(string param)
        {
            // A tap arriving while a navigation runs is dropped, not queued.
            if (_inProgress)
            {
                return;
            }
            _inProgress = true;

            // Closing the flyout is posted to the main thread and not awaited, so navigation below
            // may start before it closes.
            Device.BeginInvokeOnMainThread(() => 
            {
                if (Shell.Current != null)
                {
                    Shell.Current.FlyoutIsPresented = false;
                }
            });

            try
            {
                switch (param)
                {
                    case ("MyProfile"):
                        await NavigationManager.NavigateModalAsync(typeof(MyProfilePage));
                        break;
                    case ("ResetPassword"):
                        await NavigationManager.NavigateModalAsync(typeof(ResetPasswordPage));
                        break;
                    case ("Help"):
                        await NavigationManager.NavigateModalAsync(typeof(HelpPage));
                        break;
                    case ("TermsOfUse"):
                        INavigationParameters np = new NavigationParameters();
                        // Passes IsDisplayOnly = true to the terms page, the only case here that
                        // sends navigation parameters.
                        np.Add("IsDisplayOnly", true);
                        await NavigationManager.NavigateModalAsync(typeof(TermsOfUsePage), np);
                        break;
                    case ("SignOut"):
                        // Goes to //login in New navigation mode first, then asks the core to show
                        // its main page with isSignOut set.
                        await NavigationManager.GoToAsync("//login", null, Prism.Navigation.NavigationMode.New);
                        await AppCore.GoToMainPage(isSignOut: true);
                        break;
                    case ("About"):
                        await NavigationManager.NavigateModalAsync(typeof(AboutPage));
                        break;
                    case ("ContactUs"):
                        await NavigationManager.NavigateModalAsync(typeof(ContactUsPage));
                        break;
                }
            }
            finally
            {
                // Reset even when a navigation call throws, so later menu taps are not ignored.
                _inProgress = false;
            }
        }
    }
}
