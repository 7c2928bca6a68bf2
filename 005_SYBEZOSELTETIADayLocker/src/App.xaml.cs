/*
 * Sets up the Xamarin.Forms application: it composes its services, picks a shell page for the
 * configured app type, and applies a theme color and company logo. The constructor hands itself to
 * composition and then reads AppData, so the imports must be filled before that point. Theme state
 * is shared across the application resources "themeColor" and "fontColor", UserPreference, and
 * AppCore.CompanyLogoBytes. SetThemes applies stored values on the main thread and then refreshes
 * them from ContentService in the background. The lifecycle overrides switch beacon background
 * mode, start AppCenter analytics and revalidate credentials on resume.
 */
using System;
using System.Collections.Generic;
using System.Composition;
using System.Net;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Akavache;
using Akavache.Sqlite3;
using Calmeno.Library.Composition;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using SYBEZO.Core;
using SYBEZO.Core.Events;
using SYBEZO.Core.Helpers;
using SYBEZO.Core.Interfaces;
using SYBEZO.Core.Navigation;
using SYBEZO.Core.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SYBEZO.SELTETIA.DayLocker
{
    public partial class App : AppBase
    {
        /// <summary>
        /// These are filled by composition in the constructor; of them, only AuthenticationService
        /// and BeaconConnector are guarded against null below.
        /// </summary>
        [Import] public IApiService ApiService { get; set; }
        [Import] public IAppData AppData { get; set; }
        [Import] public IPlatformServiceEx PlatformService { get; set; }
        [Import] public INavigationManager NavigationManager { get; set; }
        [Import] public IAuthenticationServiceEx AuthenticationService { get; set; }
        [Import] public IBeaconConnector BeaconConnector { get; set; }
        [Import] public IUserPreferenceEx UserPreference { get; set; }
        [Import] public INetworkHelpers NetworkHelpers { get; set; }
        [Import] public IContentService ContentService { get; set; }
        [Import] public IAppResourceManager AppResourceManager { get; set; }

        public bool IsUserLoggedIn
        {
            // Reports false, rather than throwing, when no authentication service was composed.
            get { return AuthenticationService?.IsUserAuthenticated() ?? false; }
        }
        public App(Type[] assm) 
        {
            InitializeComponent();
            // Set before Registrations.Start, which runs later in this constructor and works with
            // the cache.
            BlobCache.ApplicationName = "TZLocalCache";
            // Passes this instance so its [Import] properties get filled, and every line below
            // depends on them.
            CompositionProvider.Current.InitComposition(assm, this);
            AppCore.RegisterAppBase(this);

            // Must come after composition because it reads AppData; the completion callback does
            // nothing.
            Registrations.Start(AppData.AkavacheRegistration, () => {});
            AppCore.GoToMainPage(false);
        }

        /// <summary>
        /// Runs once the imports are in place, so ApiService is available here.
        /// </summary>
        [OnImportsSatisfied]
        public void OnImportsSatisfied()
        {
            ApiService.FlurlHttpConfig();
        }

        protected override void OnAppLinkRequestReceived(Uri uri)
        {
            base.OnAppLinkRequestReceived(uri);
        }

        public override void SetMainPage()
        {
            // SetThemes resets to defaults whenever the user is logged out, so both branches reset
            // in that case; only a logged-in user keeps stored or fetched colors.
            if (IsUserLoggedIn)
                SetThemes(isReset: false);
            else
                 SetThemes(isReset: true);

            // Any AppType other than DayLocker or Personal falls back to the generic AppShell.
            if (AppData.AppType == Core.AppType.DayLocker)
            {
                MainPage = new AppShellDayLocker();
            }
            else if (AppData.AppType == Core.AppType.Personal)
            {
                MainPage = new AppShellPersonal();
            }
            else
            {
                MainPage = new AppShell();
            }
            // Must follow the MainPage assignment so the navigation manager works against the new
            // shell's navigation.
            this.NavigationManager.SetNavigation(MainPage.Navigation);

            // If user not authenticated also clear notification badges
            // and jump to login page
            if (!IsUserLoggedIn)
            {
                PlatformService.ClearNotificationBadge();
                // This call is not awaited, and the leading "//" makes it an absolute Shell route
                // that replaces the current location.
                NavigationManager.GoToAsync($"//login");
            }
        }
        public override object GetAppResource(string key)
        {
            // Goes through the running application's resource dictionary, so callers of AppBase
            // need no reference to this App.
            return App.Current.Resources[key];
        }
        public override void SetAppResource(string key, object value)
        {
            App.Current.Resources[key] = value;
        }

        public override void CopyAppResource(string key, string keyFrom)
        {
            // Assigns whatever is stored under keyFrom to key; a later reassignment of keyFrom
            // does not carry over.
            App.Current.Resources[key] = App.Current.Resources[keyFrom];
        }


        #region "Private Methods"
        private void SetupAppCenter(bool generateCrash = false, bool testCrash = false)
        {
            var keyiOS = AppData.AppCenterKeyIOS;
            var keyAndroid = AppData.AppCenterKeyAndroid;
            // For example, keys "a" and "b" give "ios=a;android=b", the per-platform form that
            // AppCenter.Start takes.
            String key = "ios=" + keyiOS + ";android=" + keyAndroid;
            AppCenter.Start(key, typeof(Analytics));
            Analytics.SetEnabledAsync(true);

            // Only with testCrash does it provoke an error: the lookup of an absent key throws,
            // and the caught exception is reported with attributes marking it as a test.
            if (testCrash)
            {
                try
                {
                    var t = Resources["crashxxx"];
                }
                catch (Exception ex)
                {
                    var attributes = new Dictionary<string, string> { { "Category", "Crash Test" }, { "IsCrashTest", "true" } };

                    Crashes.TrackError(ex, attributes);
                }
            }
        }
        private void SetThemes(bool isReset = false)
        {
            // Starts empty; the main-thread block and the background task below may each replace
            // it, and the task stores the final value in AppCore.
            byte[] companyLogoBytes = new byte[0];
            // Logged-out users get the default colors only, and the early return also skips the
            // network refresh.
            if (isReset || !IsUserLoggedIn)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    Application.Current.Resources["themeColor"] = Application.Current.Resources["defaultThemeColor"];
                    Application.Current.Resources["fontColor"] = Application.Current.Resources["defaultFontColor"];
                });
                return;
            }

            // Applies the values saved in UserPreference by an earlier refresh, on the main thread
            // because it changes application resources.
            Device.BeginInvokeOnMainThread(() =>
                {
                    string themeColor = UserPreference.ThemeColor;
                    string logoBase64 = UserPreference.CompanyLogoBase64;

                    // Theme Color
                    if (string.IsNullOrEmpty(themeColor) && string.IsNullOrEmpty(logoBase64))
                    {
                        Application.Current.Resources["themeColor"] = Application.Current.Resources["defaultThemeColor"];
                        Application.Current.Resources["fontColor"] = Application.Current.Resources["defaultFontColor"];
                        companyLogoBytes = new byte[0];
                        return;
                    }
                    // A stored color overrides the default, while the font color is left as it is.
                    if (!string.IsNullOrEmpty(themeColor))
                        Application.Current.Resources["themeColor"] = Color.FromHex(themeColor);
                    else
                        Application.Current.Resources["themeColor"] = Application.Current.Resources["defaultThemeColor"];

                    if (!string.IsNullOrEmpty(logoBase64))
                        companyLogoBytes = Convert.FromBase64String(logoBase64);
                    else
                        companyLogoBytes = new byte[0];
                });

            // Network calls run off the UI thread, and each UI change inside is sent back through
            // BeginInvokeOnMainThread.
            Task.Run(async () =>
            {
                // When offline, the stored theme from above stays in place and no update event is
                // published.
                if (!await NetworkHelpers.HasInternetConnection(notify: false))
                    return;

                var themeResult = await ContentService.GetContent(ContentType.SideBarColor64Background, false);

                // For example, Data "#1A2B3C" passes and color becomes "1A2B3C", which is applied
                // and saved without the '#'; data without a leading '#' is ignored.
                if (themeResult.StatusCode == HttpStatusCode.OK &&
                        !string.IsNullOrWhiteSpace(themeResult.Data) &&
                        themeResult.Data.StartsWith("#", StringComparison.OrdinalIgnoreCase))
                {
                    // Set colors
                    string color = themeResult.Data.Substring(1);
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        // Set themeColor
                        Application.Current.Resources["themeColor"] = Color.FromHex(color);
                        UserPreference.ThemeColor = color;
                    });
                }
                // The logo is requested even when the color fetch failed; a non-OK or blank result
                // keeps the current bytes.
                var logoResult = await ContentService.GetContent(ContentType.CompanyLogo, false);
                if (logoResult.StatusCode == HttpStatusCode.OK && !string.IsNullOrWhiteSpace(logoResult.Data))
                {
                    companyLogoBytes = Convert.FromBase64String(logoResult.Data);
                    UserPreference.CompanyLogoBase64 = logoResult.Data;
                }
                // The bytes are stored before the event is published, so subscribers read the new
                // logo.
                AppCore.CompanyLogoBytes = companyLogoBytes;
                AppCore.EventAggregator.GetEvent<ThemeUpdateMessageChangedEvent>().Publish("test");
            });
        }

        #endregion
        #region "Acvitity Status"
        protected override void OnStart()
        {
            // Turns beacon background mode off before analytics start.
            BeaconOnStart();

            SetupAppCenter(generateCrash: false, testCrash: false);

            // Logged-out users keep whatever theme SetMainPage set.
            if (IsUserLoggedIn)
                SetThemes(isReset: false);
        }

        protected override void OnSleep()
        {
            BeaconOnSleep();
        }

        /// <summary>
        /// async void because the override must return void. An exception thrown after the await is
        /// not returned to any caller, and resume may return to the framework before beacons and
        /// themes restart.
        /// </summary>
        protected override async void OnResume()
        {
            // Re-enables analytics if it was turned off while the app was in the background.
            if (!await Analytics.IsEnabledAsync())
            {
                await Analytics.SetEnabledAsync(true);
            }

            BeaconOnResume();
            // Called regardless of login, because SetThemes itself falls back to defaults when the
            // user is logged out.
            SetThemes(false);

            if (IsUserLoggedIn)
            {
                // Subscribers get AppResumeEvent only if the stored credentials still validate; a
                // failed validation publishes nothing.
                if (await this.AuthenticationService.ValidateCredentials())
                {
                    // Publish message to refresh current view etc
                    this.AppCore.EventAggregator.GetEvent<AppResumeEvent>().Publish("success");
                }
            }
        }

        private void BeaconOnStart()
        {
            // The null check allows running when no beacon connector was composed. Start and
            // resume turn background mode off; sleep turns it on.
            this.BeaconConnector?.SetBackgroundMode(false);
        }

        private void BeaconOnSleep()
        {
            this.BeaconConnector?.SetBackgroundMode(true);
        }

        private void BeaconOnResume()
        {
            this.BeaconConnector?.SetBackgroundMode(false);
        }
        #endregion
    }
}
