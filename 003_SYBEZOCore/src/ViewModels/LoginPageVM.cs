/*
 * Drives the sign-in page: it holds the typed user id and password and offers a command that signs
 * in, loads the profile, updates push registration and opens the main page. Services arrive
 * through the importing constructor, while AppCore and NetworkHelpers are property imports filled
 * after construction, so the constructor cannot use them. IsBusy keeps a second tap from starting
 * another sign-in, and a loading dialog covers the server calls.
 */
using System;
using System.Composition;
using System.Windows.Input;
using Acr.UserDialogs;
using Calmeno.Library.Composition;
using SYBEZO.Core.Helpers;
using SYBEZO.Core.Interfaces;
using SYBEZO.Core.Mvvm;
using Xamarin.Forms;

namespace SYBEZO.Core.ViewModels
{
    /// <summary>
    /// Signs the user in with user id and password. On success the profile's settings are stored,
    /// push is registered and the main page is shown, as after sign-up.
    /// </summary>
    [ExportViewModel(nameof(LoginPageVM))]
    public class LoginPageVM : BaseViewModel, ILoginPageVM
    {
        #region Fields

        private IAuthenticationServiceEx _authService;
        private IUserService _userService;
        private IUserPreferenceEx _userPreference;
        private IAppResourceManager _appResourceManager;
        private IAppSetupEx _appSetup;

        private string _userId;
        private string _password;

        #endregion

        #region Dependencies

        [Import]
        public IAppCore AppCore { get; set; }

        [Import]
        public INetworkHelpers NetworkHelpers { get; set; }

        #endregion

        #region Constructor

        [ImportingConstructor]
        public LoginPageVM(IAuthenticationServiceEx authService, IUserService userService, IUserPreferenceEx userPreference,
            IPlatformServiceEx platformService, IAppResourceManager appResourceManager, IAppSetupEx appSetup)
            : base(platformService)
        {
            _authService = authService;
            _userService = userService;
            _userPreference = userPreference;
            _appResourceManager = appResourceManager;
            _appSetup = appSetup;

            // The title is read once here and is not refreshed afterwards.
            Title = _appResourceManager.GetString("SignIn");
        }

        #endregion

        #region Properties

        /// <summary>
        /// Read from the app setup on each access; no change notification is raised for it.
        /// </summary>
        public AppType AppType => _appSetup.AppType;

        public string UserId
        {
            get { return _userId; }
            set { SetProperty(ref _userId, value); }
        }

        public string Password
        {
            get { return _password; }
            set { SetProperty(ref _password, value); }
        }


        #endregion

        #region Commands

        public ICommand SignInCommand
        {
            get
            {
                // A new Command is built on every read of this property, so each binding that
                // reads it gets its own instance.
                return new Command(async () =>
                {
                    // A tap while a sign-in is running is ignored.
                    if (IsBusy)
                        return;

                    // With no connection the user sees the NoInternet alert and the command ends;
                    // IsBusy has not been set, so nothing needs resetting.
                    if (!await NetworkHelpers.HasInternetConnection(true))
                        return;

                    IsBusy = true;
                    UserDialogs.Instance.ShowLoading("");

                    bool signedIn = false;
                    try
                    {
                        // A blank user id or password is refused without asking the server.
                        signedIn = !string.IsNullOrWhiteSpace(UserId) && !string.IsNullOrEmpty(Password)
                            && await _authService.Login(UserId.Trim(), Password);

                        if (signedIn)
                        {
                            var profile = await _userService.GetProfile();
                            // Without profile data the stored settings stay as they were.
                            if (profile != null && profile.Data != null)
                            {
                                _userPreference.PushNotificationEnabled = profile.Data.PushNotifications;
                                // Cleared before UpdatePushRegistration, which then registers or
                                // unregisters according to the profile's push setting just stored.
                                _userPreference.PushRegistrationId = string.Empty;
                                await AppCore.UpdatePushRegistration(_userPreference.PushNotificationEnabled);

                                _userPreference.EmailNotificationEnabled = profile.Data.EmailNotifications;
                                _userPreference.LockerAccessCode = profile.Data.LockerAccessCode;
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // Any exception from login, profile loading or the push update counts as a
                        // failed sign-in and leads to the same alert as wrong credentials.
                        signedIn = false;
                    }

                    // The loading dialog is hidden on both paths before any alert or page change.
                    UserDialogs.Instance.HideLoading();

                    if (signedIn)
                    {
                        // The password is cleared and IsBusy reset before leaving, so the page
                        // holds no password if it is shown again.
                        Password = string.Empty;
                        IsBusy = false;
                        await AppCore.GoToMainPage();
                    }
                    else
                    {
                        // One message covers blank input, refused credentials and exceptions
                        // alike.
                        var message = _appResourceManager.GetString("SignInErrorMessage");
                        UserDialogs.Instance.Alert(message, _appResourceManager.GetString("SignIn"), _appResourceManager.GetString("OK"));
                        IsBusy = false;
                    }
                });
            }
        }

        #endregion
    }
}
