using System.Composition;
using System.Threading.Tasks;
using Prism.Events;
using SYBEZO.Core.Interfaces;
using SYBEZO.Core.Resources;
using Xamarin.Forms;

namespace SYBEZO.Core
{
    /// <summary>
    /// The app-wide state and the way back to the main page, shared by every importer.
    /// </summary>
    [Export(typeof(IAppCore)), Shared]
    public class AppCore : IAppCore
    {
        private IAppBase _appBase;

        [Import]
        public IAuthenticationServiceEx AuthenticationService { get; set; }

        [Import]
        public IPlatformServiceEx PlatformService { get; set; }

        [Import]
        public IPackageCacheService PackageCacheService { get; set; }

        /// <summary>
        /// Also hands the resource manager to the XAML Translate extension.
        /// </summary>
        [ImportingConstructor]
        public AppCore(IAppResourceManager appResourceManager)
        {
            EventAggregator = new EventAggregator();
            TranslateExtension.Translator = appResourceManager.GetString;
        }

        public IEventAggregator EventAggregator { get; set; }

        public byte[] CompanyLogoBytes { get; set; }

        public bool IsUserLoggedIn => AuthenticationService.IsUserAuthenticated();

        public void RegisterAppBase(IAppBase appBase)
        {
            _appBase = appBase;
        }

        /// <summary>
        /// On sign-out, push is unregistered while the token still stands, then the server
        /// session ends and the cached packages go; the main page is then set up again on the
        /// main thread.
        /// </summary>
        public async Task GoToMainPage(bool isSignOut = false)
        {
            if (isSignOut)
            {
                await PlatformService.UnRegisterPushNotification();
                await AuthenticationService.Logout();
                await PackageCacheService.InvalidatePackagesCache();
            }

            if (Device.IsInvokeRequired)
                Device.BeginInvokeOnMainThread(_appBase.SetMainPage);
            else
                _appBase.SetMainPage();
        }

        public Task UpdatePushRegistration(bool isRegister)
        {
            return isRegister ? PlatformService.RegisterPushNotification() : PlatformService.UnRegisterPushNotification();
        }
    }
}
