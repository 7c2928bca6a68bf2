/*
 * Drives a password-reset screen through steps shown one at a time: entering an email, entering a
 * verification code, and setting a new password for a chosen residency. Four boolean panel flags
 * select the visible step, and OnNavigatedTo resets them to the email step and clears every input.
 * SendVerificationCodeCommand asks the user service for a code and moves to the code panel on
 * success. Setting SelectedResidency runs CompanySelectedCommand, which keeps the chosen residency
 * in a field and opens the set-password panel. SetpasswordCommand then resets the password with
 * that residency's ids, signs in, copies profile notification settings into user preferences and
 * opens the main page.
 */
using Acr.UserDialogs;
using FluentValidation;
using Prism.Navigation;
using System;
using System.Collections.ObjectModel;
using System.Composition;
using System.Threading.Tasks;
using System.Windows.Input;
using SYBEZO.Core.Helpers;
using SYBEZO.Core.Helpers.FluentValidators;
using SYBEZO.Core.Interfaces;
using SYBEZO.Core.Models;
using SYBEZO.Core.Mvvm;
using Xamarin.Forms;

namespace SYBEZO.Core.ViewModels
{
    [Calmeno.Library.Composition.ExportViewModel("ForgotPasswordPageVM")]
    public class ForgotPasswordPageVM : BaseValidableViewModel, IForgotPasswordPageVM
    {
        #region Fields

        /// <summary>
        /// Services received by the importing constructor and used for the rest of the view model's
        /// life.
        /// </summary>
        IUserService _userService;
        IAuthenticationServiceEx _authService;
        IUserPreferenceEx _userPreference;
        IAppResourceManager _appResourceManager;

        bool _isBackgroundTitleVisible;
        /// <summary>
        /// Starts true so the email step is visible even before OnNavigatedTo sets the panels.
        /// </summary>
        private bool _showEmailPanel = true;
        private bool _showVerifyCodePanel;
        private bool _setPasswordPanel;
        private bool _showCompanyListPanel;
        private string _description;
        private string _email;
        private string _verificationCode;
        private string _newPassword;
        private string _confirmNewPassword;
        private ObservableCollection<Residency> _residencies;
        /// <summary>
        /// Residency picked through CompanySelectedCommand; unlike _selectedResidency it stays set,
        /// and SetpasswordCommand reads its organisation id, user id and system name.
        /// </summary>
        private Residency residency;
        private Residency _selectedResidency;
        private byte[] _selectedResidencyImageSource;
        private string _selectedResidencyName;
        private bool _isShowResidencyImage;

        #endregion

        #region Dependencies
        /// <summary>
        /// Property imports are filled by composition after the constructor runs, so they are not
        /// available inside the constructor.
        /// </summary>
        [Import]
        public INetworkHelpers NetworkHelpers { get; set; }

        [Import]
        public IAppCore AppCore { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// The validator and platform service go to the base class; the page title is read from the
        /// resource manager.
        /// </summary>
        [ImportingConstructor]
        public ForgotPasswordPageVM(IForgotPasswordValidator validator, IUserService userService, IAuthenticationServiceEx authService, IUserPreferenceEx userPreference, IPlatformServiceEx platformService, IAppResourceManager appResourceManager)
            : base(validator, platformService)
        {
            _userService = userService;
            _authService = authService;
            _userPreference = userPreference;
            _appResourceManager = appResourceManager;
            Title = _appResourceManager.GetString("ForgotPassword");
            IsBackgroundTitleVisible = false;
        }
        #endregion

        #region Properties        

        public bool IsBackgroundTitleVisible
        {
            get { return _isBackgroundTitleVisible; }
            set { SetProperty(ref _isBackgroundTitleVisible, value); }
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

        public bool SetPasswordPanel
        {
            get { return _setPasswordPanel; }
            set { SetProperty(ref _setPasswordPanel, value); }
        }
        public bool ShowCompanyListPanel
        {
            get { return _showCompanyListPanel; }
            set { SetProperty(ref _showCompanyListPanel, value); }
        }

        public string Description
        {
            get { return _description; }
            set { SetProperty(ref _description, value); }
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

        public ObservableCollection<Residency> Residencies
        {
            get { return _residencies; }
            set { SetProperty(ref _residencies, value); }
        }

        /// <summary>
        /// Acts as a one-shot trigger: a non-null value runs CompanySelectedCommand, then the
        /// backing field is reset to null and a change is raised. The getter therefore reads null
        /// after every set, which clears the list selection so the same item can be picked again.
        /// </summary>
        public Residency SelectedResidency
        {
            get
            {
                return _selectedResidency;
            }
            set
            {
                _selectedResidency = value;
                if (_selectedResidency != null && CompanySelectedCommand.CanExecute(_selectedResidency))
                {
                    CompanySelectedCommand.Execute(_selectedResidency);
                }

                _selectedResidency = null;
                RaisePropertyChanged(nameof(SelectedResidency));
            }
        }

        public byte[] SelectedResidencyImageSource
        {
            get { return _selectedResidencyImageSource; }
            set
            {
                _selectedResidencyImageSource = value;
                RaisePropertyChanged();
            }
        }

        public string SelectedResidencyName
        {
            get { return _selectedResidencyName; }
            set
            {
                _selectedResidencyName = value;
                RaisePropertyChanged();
            }
        }

        public bool IsShowResidencyImage
        {
            get
            {
                return _isShowResidencyImage;
            }
            set
            {
                _isShowResidencyImage = value;
                RaisePropertyChanged(nameof(IsShowResidencyImage));
            }
        }

        #endregion

        #region Commands
        /// <summary>
        /// A null item does nothing. Otherwise the logo bytes are shown, and the organisation name
        /// is shown only when there is no logo: a null or zero-length CompanyLogo sets
        /// SelectedResidencyName to OrganisationName, while any non-empty logo sets it to an empty
        /// string. The view then switches to the set-password panel only.
        /// </summary>
        public ICommand CompanySelectedCommand
        {
            get
            {
                return new Command<Residency>(selectedItem =>
                {
                    residency = selectedItem;
                    if (residency != null)
                    {
                        SelectedResidencyImageSource = residency.CompanyLogo;
                        if (SelectedResidencyImageSource == null || SelectedResidencyImageSource.Length == 0)
                        {
                            SelectedResidencyName = residency.OrganisationName;
                        }
                        else
                        {
                            SelectedResidencyName = string.Empty;
                        }
                        IsShowResidencyImage = true;
                        ShowEmailPanel = false;
                        ShowCompanyListPanel = false;
                        ShowVerifyCodePanel = false;
                        SetPasswordPanel = true;
                    }
                });
            }
        }

        /// <summary>
        /// Navigates to the "//login" route with NavigationMode.New.
        /// </summary>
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
                    // Ignores the tap while a request is already running or when IsValid reports
                    // invalid input.
                    if (IsBusy || !IsValid())
                        return;

                    // Without a connection it returns before IsBusy or the loading dialog is set,
                    // so nothing needs undoing.
                    if (!await NetworkHelpers.HasInternetConnection(true)) return;

                    IsBusy = true;
                    UserDialogs.Instance.ShowLoading("");

                    var start = DateTime.Now;

                    var success = await _userService.SendVerificationCode(Email);

                    // Keeps the loader on screen for at least a second. The delay is a full 1000
                    // ms rather than the remainder: a call taking 300 ms gives about 1.3 s in
                    // total, while one taking 1200 ms adds no delay.
                    var diff = (DateTime.Now - start);
                    if (diff.TotalMilliseconds < 1000)
                        await Task.Delay(1000);

                    UserDialogs.Instance.HideLoading();

                    // On success the view moves to the verification-code step. On failure it stays
                    // on the email step and shows an alert.
                    if (success)
                    {
                        ShowEmailPanel = false;
                        ShowVerifyCodePanel = true;
                        SetPasswordPanel = false;
                        ShowCompanyListPanel = false;
                    }
                    else
                    {
                        UserDialogs.Instance.Alert(_appResourceManager.GetString("SignUpErrorMessage"), Title, _appResourceManager.GetString("OK"));
                    }
                    // Cleared after both branches so the command can run again.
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
                });
            }
        }

        public ICommand SetpasswordCommand
        {
            get
            {
                return new Command(async () =>
                {
                    if (IsBusy || !IsValid())
                        return;

                    if (!await NetworkHelpers.HasInternetConnection(true)) return;

                    IsBusy = true;
                    UserDialogs.Instance.ShowLoading("");

                    var start = DateTime.Now;

                    // The ids come from the residency chosen in CompanySelectedCommand. When none
                    // was chosen, new random Guids are passed in their place.
                    Guid organisationId = residency?.OrganisationId ?? Guid.NewGuid();
                    Guid userId = residency?.UserId ?? Guid.NewGuid();

                    var response = await _userService.ResetPassword(Email, VerificationCode, NewPassword,organisationId, userId);

                    if (response)
                    {

                        // Signs in with the email and new password before the profile is
                        // requested.
                        await _authService.Authenticate(Email, NewPassword, residency.OrganisationSystemName);

                        var userResponse = await _userService.GetProfile(false);                        

                        
                        // Preferences are updated only when both the response and its Data are
                        // non-null. The push registration id is cleared before
                        // UpdatePushRegistration is called with the enabled flag taken from the
                        // profile.
                        if (userResponse != null && userResponse.Data != null)
                        {
                            _userPreference.PushNotificationEnabled = userResponse.Data.PushNotifications;
                            _userPreference.PushRegistrationId = string.Empty;
                            await AppCore.UpdatePushRegistration(_userPreference.PushNotificationEnabled);
                            _userPreference.EmailNotificationEnabled = userResponse.Data.EmailNotifications;
                            _userPreference.LockerAccessCode = userResponse.Data.LockerAccessCode;
                        }

                        // Uses the same minimum of about one second for the loader before the
                        // success toast and the move to the main page.
                        var diff = (DateTime.Now - start);
                        if (diff.TotalMilliseconds < 1000)
                            await Task.Delay(1000);

                        UserDialogs.Instance.HideLoading();
                        UserDialogs.Instance.Toast(_appResourceManager.GetString("SetPasswordSuccessMessage"), Constants.ToastShortLength);
                        // Passes isSignOut false to move to the main page.
                        await AppCore.GoToMainPage(isSignOut: false);
                    }
                    else
                    {
                        // A failed reset gets the same minimum loader time, then an alert, and the
                        // user stays on the set-password panel.
                        var passwordTask = (DateTime.Now - start);
                        if (passwordTask.TotalMilliseconds < 1000)
                            await Task.Delay(1000);

                        UserDialogs.Instance.HideLoading();
                        UserDialogs.Instance.Alert(_appResourceManager.GetString("SetPasswordErrorMessage"), Title, _appResourceManager.GetString("OK"));
                    }
                    // Reached on both outcomes, so a failed reset can be retried.
                    IsBusy = false;
                });
            }
        }

        /// <summary>
        /// Runs on every arrival, so returning to the page starts a new reset at the email step
        /// with empty fields.
        /// </summary>
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            ShowEmailPanel = true;
            ShowVerifyCodePanel = false;
            SetPasswordPanel = false;
            ShowCompanyListPanel = false;
            
            Email = "";
            NewPassword = "";
            ConfirmNewPassword = "";
            VerificationCode = "";
        }
        #endregion
    }
}
