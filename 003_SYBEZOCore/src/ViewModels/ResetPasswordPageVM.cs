/*
 * Changes the signed-in user's password. SaveCommand checks the new password and its confirmation
 * locally, checks the network, and sends the current and new passwords to the user service. On
 * success it shows a toast and closes the modal page; a 401 sends the user to the main page; any
 * other failure shows an alert. Every navigation to the page clears all three fields.
 */
using System;
using System.Composition;
using System.Windows.Input;
using Acr.UserDialogs;
using Calmeno.Library.Composition;
using Prism.Navigation;
using SYBEZO.Core.Helpers;
using SYBEZO.Core.Interfaces;
using SYBEZO.Core.Mvvm;
using Xamarin.Forms;

namespace SYBEZO.Core.ViewModels
{
    /// <summary>
    /// Changes the signed-in user's password. The confirmation is checked here, because the
    /// service sends the new password as its own confirmation.
    /// </summary>
    [ExportViewModel(nameof(ResetPasswordPageVM))]
    public class ResetPasswordPageVM : BaseViewModel, IResetPasswordPageVM
    {
        #region Fields

        private IUserService _userService;
        private IAppResourceManager _appResourceManager;

        private string _currentPassword;
        private string _newPassword;
        private string _confirmPassword;

        #endregion

        #region Dependencies

        [Import]
        public IAppCore AppCore { get; set; }

        [Import]
        public INetworkHelpers NetworkHelpers { get; set; }

        #endregion

        #region Constructor

        [ImportingConstructor]
        public ResetPasswordPageVM(IUserService userService, IPlatformServiceEx platformService, IAppResourceManager appResourceManager)
            : base(platformService)
        {
            _userService = userService;
            _appResourceManager = appResourceManager;

            // The title is also used as the title of every alert shown by SaveCommand.
            Title = _appResourceManager.GetString("ResetPassword");
        }

        #endregion

        #region Properties

        public string CurrentPassword
        {
            get { return _currentPassword; }
            set { SetProperty(ref _currentPassword, value); }
        }

        public string NewPassword
        {
            get { return _newPassword; }
            set { SetProperty(ref _newPassword, value); }
        }

        public string ConfirmPassword
        {
            get { return _confirmPassword; }
            set { SetProperty(ref _confirmPassword, value); }
        }

        #endregion

        #region Commands

        public ICommand SaveCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // A tap while a save is in flight does nothing. IsBusy is set only after the
                    // checks below pass.
                    if (IsBusy)
                        return;

                    var okText = _appResourceManager.GetString("OK");

                    // Nothing is sent unless a new password was given and typed the same twice.
                    if (string.IsNullOrEmpty(NewPassword) || NewPassword != ConfirmPassword)
                    {
                        // One message covers both cases. Example: an empty new password with an
                        // empty confirmation counts as equal, yet is still refused here. The
                        // current password is not checked locally.
                        UserDialogs.Instance.Alert(_appResourceManager.GetString("PasswordsDoNotMatch"), Title, okText);
                        return;
                    }

                    // When offline, the command returns and keeps the typed fields.
                    if (!await NetworkHelpers.HasInternetConnection(true))
                        return;

                    IsBusy = true;
                    UserDialogs.Instance.ShowLoading("");

                    IApiResponse<bool> response = null;
                    // A thrown exception leaves response null, so the user gets the generic error
                    // alert below.
                    try
                    {
                        response = await _userService.UpdatePassword(CurrentPassword, NewPassword);
                    }
                    catch (Exception)
                    {
                    }

                    UserDialogs.Instance.HideLoading();
                    // Busy is cleared before the outcome is handled, so the user can retry after
                    // an error alert.
                    IsBusy = false;

                    bool redirectToLogin = false;
                    // Success needs a response, an accepted status and Data true. A response with
                    // Data false falls through to the error alert.
                    if (response != null && CheckResponseStatus(response.StatusCode, out redirectToLogin) && response.Data)
                    {
                        UserDialogs.Instance.Toast(_appResourceManager.GetString("SetPasswordSuccessMessage"), Constants.ToastShortLength);
                        // The fields are not cleared here; OnNavigatedTo clears them on the next
                        // visit.
                        await NavigationManager.NavigateBackModalAsync();
                    }
                    else if (redirectToLogin)
                    {
                        await AppCore.GoToMainPage(redirectToLogin);
                    }
                    else
                    {
                        UserDialogs.Instance.Alert(_appResourceManager.GetString("SetPasswordErrorMessage"), Title, okText);
                    }
                });
            }
        }

        public ICommand BackCommand
        {
            get
            {
                return new Command(async () =>
                {
                    await NavigationManager.NavigateBackModalAsync();
                });
            }
        }

        #endregion

        #region PageLifeCycle

        /// <summary>
        /// Every visit starts with empty fields.
        /// </summary>
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            // Clearing the fields on every visit keeps passwords typed on an earlier visit from
            // being shown or reused.
            CurrentPassword = string.Empty;
            NewPassword = string.Empty;
            ConfirmPassword = string.Empty;
        }

        #endregion
    }
}
