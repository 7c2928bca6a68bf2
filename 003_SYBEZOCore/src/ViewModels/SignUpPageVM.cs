/*
 * Drives the sign-up screen in steps. Entering an email sends a verification code and swaps the
 * email panel for the code panel. Picking a Residency stores it and opens the terms modal for that
 * organisation. SignUpCommand registers the user against the stored Residency, signs them in,
 * copies profile settings into preferences and opens the main page. The model listens for the
 * "AcceptedTerms" message from TermsOfUseMessenger to learn the terms choice. OnNavigatedTo resets
 * the form, and a company must be picked before sign-up because SignUpCommand reads the stored
 * Residency.
 */
using System;
using Xamarin.Forms;
using System.Net;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Windows.Input;
using System.Threading.Tasks;
using System.Composition;
using Calmeno.Library.Composition;
using SYBEZO.Core.Helpers;
using SYBEZO.Core.Interfaces;
using SYBEZO.Core.Messages;
using SYBEZO.Core.Models;
using SYBEZO.Core.Mvvm;
using SYBEZO.Core.Views;
using Acr.UserDialogs;
using FluentValidation;
using Prism.Navigation;
using SYBEZO.Core.Helpers.FluentValidators;

namespace SYBEZO.Core.ViewModels
{
    /// <summary>
    /// Exported under the name "SignUpPageVM" for lookup by that string.
    /// </summary>
    [ExportViewModel("SignUpPageVM")]
    public class SignUpPageVM : BaseValidableViewModel, IExportViewModel, ISignUpPageVM
    {
        #region Fields

        private IAuthenticationServiceEx _authService;
        private ITermsOfUseMessenger _messenger;
        private IUserService _userService;
        private IUserPreferenceEx _userPreference;
        private IAppResourceManager _appResourceManager;

        bool _isBackgroundTitleVisible;

        ObservableCollection<Residency> _residencies;
        /// <summary>
        /// Last item passed to CompanySelectedCommand. SignUpCommand reads its OrganisationId,
        /// UserId and OrganisationSystemName, so it must be set before sign-up runs.
        /// </summary>
        Residency residency;
        Residency _selectedResidency;
        byte[] _selectedResidencyImageSource;
        string _selectedResidencyName;
        bool _isShowResidencyImage;

        /// <summary>
        /// The email step is visible by default. The three panel flags are set again in
        /// OnNavigatedTo each time the page is shown.
        /// </summary>
        bool _showEmailPanel = true;
        bool _showVerifyCodePanel;
        bool _showCompanyListPanel;

        bool _isAcceptedTerms;

        string _email;
        string _verificationCode;
        string _newPassword;
        string _confirmNewPassword;

        #endregion

        #region Dependencies
        [Import]
        public IAppCore AppCore { get; set; }

        [Import]
        public IAppSetupEx AppSetup { get; set; }

        [Import]
        public INetworkHelpers NetworkHelpers { get; set; }

        #endregion

        #region Constructors
        /// <summary>
        /// The constructor arguments come from composition. The [Import] properties (AppCore,
        /// AppSetup, NetworkHelpers) are filled only after construction, so the constructor must
        /// not use them.
        /// </summary>
        [ImportingConstructor]
        public SignUpPageVM(ISignUpValidator validator, IAuthenticationServiceEx authService, ITermsOfUseMessenger messager,
                IUserService userService, IUserPreferenceEx userPreference, IPlatformServiceEx platformService,
                IAppResourceManager appResourceManager) : base(validator, platformService)
        {
            _messenger = messager;
            _authService = authService;
            _userService = userService;
            _userPreference = userPreference;
            _appResourceManager = appResourceManager;

            Title = _appResourceManager.GetString("SignUp");
            IsBackgroundTitleVisible = true;

            // Unsubscribing first keeps this instance from holding two handlers for the same
            // message.
            MessagingCenter.Unsubscribe<TermsOfUseMessenger, bool>(this, "AcceptedTerms");
            MessagingCenter.Subscribe<TermsOfUseMessenger, bool>(this, "AcceptedTerms",
                   (sender, isAccepted) =>
                   {
                       IsAcceptedTerms = isAccepted;
                       // Accepting hides the code and company panels. Declining leaves the panels
                       // as they are and shows a toast saying acceptance is required.
                       if (isAccepted)
                       {
                           ShowVerifyCodePanel = false;
                           ShowCompanyListPanel = false;
                       }
                       else
                       {
                           var msg = _appResourceManager.GetString("AcceptTermsRequired");
                           UserDialogs.Instance.Toast(msg, Constants.ToastShortLength);
                       }
                   });
        }

        #endregion

        #region INotifyPropertyChanged implementation

        public bool IsBackgroundTitleVisible
        {
            get { return _isBackgroundTitleVisible; }
            set { SetProperty(ref _isBackgroundTitleVisible, value); }
        }

        public ObservableCollection<Residency> Residencies
        {
            get { return _residencies; }
            set { SetProperty(ref _residencies, value); }
        }

        public Residency SelectedResidency
        {
            get { return _selectedResidency; }
            set { SetProperty(ref _selectedResidency, value); }
        }

        public byte[] SelectedResidencyImageSource
        {
            get { return _selectedResidencyImageSource; }
            set { SetProperty(ref _selectedResidencyImageSource, value); }
        }

        public string SelectedResidencyName
        {
            get { return _selectedResidencyName; }
            set { SetProperty(ref _selectedResidencyName, value); }
        }

        public bool IsShowResidencyImage
        {
            get { return _isShowResidencyImage; }
            set { SetProperty(ref _isShowResidencyImage, value); }
        }
        #endregion

        #region Navigation
        public ICommand CompanySelectedCommand
        {
            get
            {
                // Each read of the property builds a new Command. The selection is kept in the
                // residency field for later use by SignUpCommand.
                return new Command<Residency>((Residency selectedItem) =>
                {
                    residency = selectedItem;
                    if (residency != null)
                    {
                        SelectedResidencyImageSource = residency.CompanyLogo;
                        // With no logo (null or zero bytes) the organisation name is shown as
                        // text. With a logo the name is cleared, so only the image shows.
                        // IsShowResidencyImage becomes true in both cases.
                        if (SelectedResidencyImageSource == null || SelectedResidencyImageSource.Length == 0)
                        {
                            SelectedResidencyName = residency.OrganisationName;
                        }
                        else
                        {
                            SelectedResidencyName = string.Empty;
                        }
                        IsShowResidencyImage = true;
                    }
                    // Passes the selection on to AcceptTermsCommand, which either warns that the
                    // user is already registered or opens the terms modal.
                    if (residency != null && AcceptTermsCommand.CanExecute(residency))
                    {
                        AcceptTermsCommand.Execute(residency);
                    }
                });
            }
        }

        public bool ShowEmailPanel
        {
            get { return _showEmailPanel; }
            set { SetProperty(ref _showEmailPanel, value); }
        }

        public bool ShowVerifyCodePanel
        {
            get { return _showVerifyCodePanel; }
            set { SetProperty(ref _showVerifyCodePanel, value); }
        }

        public bool ShowCompanyListPanel
        {
            get { return _showCompanyListPanel; }
            set { SetProperty(ref _showCompanyListPanel, value); }
        }

        public bool IsAcceptedTerms
        {
            get { return _isAcceptedTerms; }
            set { SetProperty(ref _isAcceptedTerms, value); }
        }

        public string Email
        {
            get { return _email; }
            set { SetProperty(ref _email, value); }
        }

        public string VerificationCode
        {
            get { return _verificationCode; }
            set { SetProperty(ref _verificationCode, value); }
        }

        public string NewPassword
        {
            get { return _newPassword; }
            set { SetProperty(ref _newPassword, value); }
        }

        public string ConfirmNewPassword
        {
            get { return _confirmNewPassword; }
            set { SetProperty(ref _confirmNewPassword, value); }
        }
        #endregion

        #region Commands

        public ICommand GoBackCommand
        {
            get
            {
                return new Command(async () =>
                {
                    await NavigationManager.GoToAsync("//login", null, NavigationMode.New);
                });
            }
        }

        public ICommand SendVerificationCodeCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // IsBusy blocks a second run while one is in progress, for example from a
                    // double tap. An invalid form also stops the command before any request.
                    if (IsBusy || !IsValid())
                        return;

                    // With no connection the command returns before setting IsBusy or showing the
                    // loading dialog.
                    if (await NetworkHelpers.HasInternetConnection() == false)
                    {
                        return;
                    }

                    IsBusy = true;

                    UserDialogs.Instance.ShowLoading("");

                    var start = DateTime.Now;

                    var success = await _authService.SendVerificationCode(Email);

                    var initialDelaySnap = DateTime.Now - start;
                    // Keeps the loading dialog up for at least a second. Example: a 300 ms
                    // response waits a further full 1000 ms, so about 1300 ms in total, not just
                    // the remaining 700.
                    if (initialDelaySnap.TotalMilliseconds < 1000)
                        await Task.Delay(1000);

                    UserDialogs.Instance.HideLoading();

                    // Only a Data value equal to true counts as success. Anything else falls
                    // through to the status checks below.
                    if (success.Data == true)
                    {
                        // success
                        ShowEmailPanel = false;
                        ShowVerifyCodePanel = true;
                    }
                    else if (success.StatusCode == HttpStatusCode.RequestTimeout)
                    {
                        // failed
                        var message = _appResourceManager.GetString("RequestTimedOut");
                        var okText = _appResourceManager.GetString("OK");
                        UserDialogs.Instance.Alert(message, Title, okText);
                    }
                    else if (success.StatusCode == HttpStatusCode.Conflict)
                    {
                        // A Conflict status is treated as an already registered email. The sheet
                        // offers sign-in, forgot password or cancel.
                        var actionSheetList = new List<ActionSheetOption>();

                        var btnLogin = _appResourceManager.GetString("SignIn");
                        var btnForgotPassword = _appResourceManager.GetString("ForgotPassword");

                        var actionDoNothing = new ActionSheetOption(btnLogin, async () =>
                        {
                            await NavigationManager.GoToAsync("//login", null, NavigationMode.New);
                        });

                        var actionForgotPassword = new ActionSheetOption(btnForgotPassword, async () =>
                        {
                            await NavigationManager.GoToAsync("//forgotpassword", null, NavigationMode.New);
                        });

                        // Cancel has no action, so choosing it only dismisses the sheet.
                        var actionCancel = new ActionSheetOption("Cancel", null);

                        actionSheetList.Add(actionDoNothing);
                        actionSheetList.Add(actionForgotPassword);
                        actionSheetList.Add(actionCancel);

                        var message = _appResourceManager.GetString("AlreadySignUpMessage");

                        var actionSheet = new ActionSheetConfig()
                        {
                            Message = message,
                            Title = Title,
                            Options = actionSheetList
                        };

                        UserDialogs.Instance.ActionSheet(actionSheet);
                    }
                    else
                    {
                        // fail
                        var message = _appResourceManager.GetString("SignUpErrorMessage");
                        var okText = _appResourceManager.GetString("OK");
                        UserDialogs.Instance.Alert(message, Title, okText);
                    }

                    // Releases the re-entry guard after whichever branch ran.
                    IsBusy = false;
                });
            }
        }

        public ICommand VerifyAccountCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // do nothing    
                });
            }
        }

        /// <summary>
        /// Warns if the picked residency is already registered. Otherwise it opens the terms modal
        /// with that residency's HTML and "IsDisplayOnly" false, so the terms page shows the accept
        /// text and uses the passed HTML rather than fetching it.
        /// </summary>
        public ICommand AcceptTermsCommand
        {
            get
            {
                return new Command<Residency>(async (Residency selectedItem) =>
                {
                   if (selectedItem.AlreadyRegistered)
                    {
                        var message = _appResourceManager.GetString("AlreadySignUpMessage");
                        await UserDialogs.Instance.AlertAsync(message);
                    }
                    else
                    {
                        var termsAndConditions = (selectedItem != null) ? selectedItem.TermsAndConditions : "";
                        INavigationParameters navParams = new NavigationParameters();
                        navParams.Add("IsDisplayOnly", false);
                        navParams.Add("HtmlContent", termsAndConditions);
                        await NavigationManager.NavigateModalAsync(typeof(TermsOfUsePage), navParams);
                        // Sent only after the modal navigation has been awaited. TermsOfUsePageVM
                        // subscribes to "ShowTerms" in its constructor and uses the value to show
                        // the confirm buttons.
                        _messenger.NotifyShowTerms(true);
                    }
                });
            }
        }

        public ICommand SignUpCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // Same busy and validation guard as SendVerificationCodeCommand.
                    if (IsBusy || !IsValid())
                        return;

                    if (await NetworkHelpers.HasInternetConnection() == false)
                    {
                        return;
                    }

                    IsBusy = true;

                    UserDialogs.Instance.ShowLoading("");

                    var start = DateTime.Now;

                    // Uses the residency stored by CompanySelectedCommand for the organisation and
                    // user ids.
                    if (await _authService.RegisterUser(Email, VerificationCode, NewPassword, residency.OrganisationId, residency.UserId))
                    {
                        // Signs in with the same email and new password, scoped to the residency's
                        // organisation system name, before loading the profile.
                        await _authService.Authenticate(Email, NewPassword, residency.OrganisationSystemName);

                        var profile = await _userService.GetProfile();
                        // Copies notification settings and the locker code from the profile. The
                        // push registration id is cleared before UpdatePushRegistration is called
                        // with the profile's push setting. If the profile is missing, preferences
                        // stay as they were.
                        if (profile != null && profile.Data != null)
                        {
                            _userPreference.PushNotificationEnabled = profile.Data.PushNotifications;
                            _userPreference.PushRegistrationId = String.Empty;
                            await AppCore.UpdatePushRegistration(_userPreference.PushNotificationEnabled);

                            _userPreference.EmailNotificationEnabled = profile.Data.EmailNotifications;
                            _userPreference.LockerAccessCode = profile.Data.LockerAccessCode;
                        }

                        // success
                        var initialDelaySnap = DateTime.Now - start;
                        // The same one-second minimum for the loading dialog as the verification
                        // step.
                        if (initialDelaySnap.TotalMilliseconds < 1000)
                            await Task.Delay(1000);

                        UserDialogs.Instance.HideLoading();
                        // notify the user
                        var message = _appResourceManager.GetString("SignUpSuccessMessage");
                        UserDialogs.Instance.Toast(message, Constants.ToastShortLength);
                        // On success the app leaves sign-up for the main page. On failure the user
                        // stays here with an alert.
                        await AppCore.GoToMainPage();
                    }
                    else
                    {
                        var initialDelaySnap = DateTime.Now - start;
                        if (initialDelaySnap.TotalMilliseconds < 1000)
                            await Task.Delay(1000);

                        // failed
                        var message = _appResourceManager.GetString("SignUpErrorMessage");
                        var okText = _appResourceManager.GetString("OK");
                        // The loading dialog is hidden before the alert so that both are not shown
                        // together.
                        UserDialogs.Instance.HideLoading();
                        UserDialogs.Instance.Alert(message, Title, okText);
                    }

                    IsBusy = false;
                });
            }
        }
        #endregion

        #region PageLifeCycle
        /// <summary>
        /// Each visit returns the form to the email step with empty fields, and the terms must be
        /// accepted again.
        /// </summary>
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            ShowEmailPanel = true;
            ShowVerifyCodePanel = false;
            IsAcceptedTerms = false;
            ShowCompanyListPanel = false;

            Email = "";
            VerificationCode = "";
            NewPassword = "";
            ConfirmNewPassword = "";
        }
        #endregion
    }
}
