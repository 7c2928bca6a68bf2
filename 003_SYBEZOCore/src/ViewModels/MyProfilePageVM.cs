/*
 * Fills the profile page twice. First it uses values stored in preferences, then it uses the
 * profile that LoadProfile fetches from the user service, which also writes those values back to
 * preferences. A switch setter that sees a real user change calls one Update method. That method
 * sends the change through SendUpdate, then either stores the new value or quietly flips the
 * switch back. Residence rows report out-of-town changes to OnOutOfTownChanged in the same way.
 * SetQuietly and the _isLoading flag keep values set by the view model itself from being sent to
 * the server.
 */
using System;
using System.Collections.ObjectModel;
using System.Composition;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using Calmeno.Library.Composition;
using Prism.Navigation;
using SYBEZO.Core.Helpers;
using SYBEZO.Core.Interfaces;
using SYBEZO.Core.Models;
using SYBEZO.Core.Mvvm;
using Xamarin.Forms;

namespace SYBEZO.Core.ViewModels
{
    /// <summary>
    /// The user's name, notification switches and residences. Each switch the user turns sends its
    /// change to the server at once; values loaded from the profile send nothing.
    /// </summary>
    [ExportViewModel(nameof(MyProfilePageVM))]
    [Export(typeof(IMyProfilePageVM)), Shared]
    public class MyProfilePageVM : BaseViewModel, IMyProfilePageVM
    {
        #region Fields

        private IUserService _userService;
        private IUserPreferenceEx _userPreference;

        private string _name;
        private bool _pushNotifications;
        private bool _emailNotifications;
        private bool _smsNotifications;
        private bool _isSmsVisible;
        /// <summary>
        /// The list is replaced as a whole rather than edited in place, so the view rebinds through
        /// SetProperty.
        /// </summary>
        private ObservableCollection<ProfileItem> _profiles;

        /// <summary>
        /// True while values are put into the switches by the view model itself, so the setters
        /// send no update for them.
        /// </summary>
        private bool _isLoading;

        #endregion

        #region Dependencies

        /// <summary>
        /// These are property imports. They are filled after construction, which is fine because
        /// InitVM, called from the constructor, uses neither of them.
        /// </summary>
        [Import]
        public IAppCore AppCore { get; set; }

        [Import]
        public INetworkHelpers NetworkHelpers { get; set; }

        #endregion

        #region Constructor

        [ImportingConstructor]
        public MyProfilePageVM(IUserService userService, IUserPreferenceEx userPreference, IPlatformServiceEx platformService, IAppResourceManager appResourceManager)
            : base(platformService)
        {
            _userService = userService;
            _userPreference = userPreference;

            Title = appResourceManager.GetString("MyProfile");
            InitVM();
        }

        #endregion

        #region Properties

        public string Name
        {
            get { return _name; }
            set { SetProperty(ref _name, value); }
        }

        public bool PushNotifications
        {
            get { return _pushNotifications; }
            set
            {
                // SetProperty returns true only when the value actually changes, so re-setting the
                // same value sends nothing. Example: the user turns the switch from off to on,
                // SetProperty returns true, _isLoading is false, and UpdatePushNotifications(true)
                // runs.
                if (SetProperty(ref _pushNotifications, value) && !_isLoading)
                    UpdatePushNotifications(value);
            }
        }

        public bool EmailNotifications
        {
            get { return _emailNotifications; }
            set
            {
                if (SetProperty(ref _emailNotifications, value) && !_isLoading)
                    UpdateEmailNotifications(value);
            }
        }

        public bool SmsNotifications
        {
            get { return _smsNotifications; }
            set
            {
                if (SetProperty(ref _smsNotifications, value) && !_isLoading)
                    UpdateSmsNotifications(value);
            }
        }

        /// <summary>
        /// The SMS switch shows only when the profile has an SMS setting at all.
        /// </summary>
        public bool IsSmsVisible
        {
            get { return _isSmsVisible; }
            set { SetProperty(ref _isSmsVisible, value); }
        }

        public ObservableCollection<ProfileItem> Profiles
        {
            get { return _profiles; }
            set { SetProperty(ref _profiles, value); }
        }

        #endregion

        #region Members

        /// <summary>
        /// Shows the stored settings and no residences until the profile arrives.
        /// </summary>
        public void InitVM()
        {
            // Running inside SetQuietly keeps these assignments from calling the Update methods.
            SetQuietly(() =>
            {
                // The name is cleared because it is not kept in preferences. It stays empty until
                // the profile arrives.
                Name = string.Empty;
                PushNotifications = _userPreference.PushNotificationEnabled;
                EmailNotifications = _userPreference.EmailNotificationEnabled;
                SmsNotifications = _userPreference.SmsNotificationEnabled;
                IsSmsVisible = _userPreference.SmsNotificationHasValue;
                Profiles = new ObservableCollection<ProfileItem>();
            });
        }

        /// <summary>
        /// InitVM runs first, so a revisit shows stored values, not the previous visit's
        /// residences, while the new profile loads.
        /// </summary>
        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            InitVM();
            await LoadProfile();
        }

        private async Task LoadProfile()
        {
            // When offline, the page keeps showing the stored values from InitVM.
            if (!await NetworkHelpers.HasInternetConnection(true))
                return;

            IsBusy = true;
            UserDialogs.Instance.ShowLoading("");

            IApiResponse<User> response = null;
            // A thrown exception leaves response null, and the check below then treats it like any
            // other failed load.
            try
            {
                response = await _userService.GetProfile();
            }
            catch (Exception)
            {
            }

            UserDialogs.Instance.HideLoading();

            bool redirectToLogin = false;
            // The conditions short-circuit left to right. If response is null, CheckResponseStatus
            // never runs and redirectToLogin stays false.
            if (response != null && CheckResponseStatus(response.StatusCode, out redirectToLogin) && response.Data != null)
            {
                var user = response.Data;

                _userPreference.PushNotificationEnabled = user.PushNotifications;
                _userPreference.EmailNotificationEnabled = user.EmailNotifications;
                // A null SMS setting is stored as HasValue false and Enabled false. Example: null
                // gives a hidden switch that reads off, while false gives a visible switch that
                // reads off.
                _userPreference.SmsNotificationHasValue = user.SmsNotifications != null;
                _userPreference.SmsNotificationEnabled = user.SmsNotifications ?? false;
                // MyAccessPageVM reads this stored code on its next visit.
                _userPreference.LockerAccessCode = user.LockerAccessCode;

                // The loaded values go in quietly; otherwise each switch that differed from its
                // stored value would send that value straight back to the server.
                SetQuietly(() =>
                {
                    Name = user.Name;
                    PushNotifications = user.PushNotifications;
                    EmailNotifications = user.EmailNotifications;
                    SmsNotifications = user.SmsNotifications ?? false;
                    IsSmsVisible = user.SmsNotifications != null;
                    // A null residence list becomes an empty one. Each row gets OnOutOfTownChanged
                    // as its callback.
                    Profiles = new ObservableCollection<ProfileItem>(
                        (user.Profiles ?? Enumerable.Empty<Profile>()).Select(p => new ProfileItem(p, OnOutOfTownChanged)));
                });
            }

            // Busy is cleared before any redirect, on both success and failure.
            IsBusy = false;

            if (redirectToLogin)
                await AppCore.GoToMainPage(redirectToLogin);
        }

        /// <summary>
        /// This runs as async void, fired from the setter, so the switch already shows the new
        /// value while the request is in flight.
        /// </summary>
        private async void UpdatePushNotifications(bool enabled)
        {
            // The push registration is updated only after the server accepts the change and the
            // preference has been stored.
            if (await SendUpdate(() => _userService.UpdateProfileNotificationState(enabled)))
            {
                _userPreference.PushNotificationEnabled = enabled;
                await AppCore.UpdatePushRegistration(enabled);
            }
            else
            {
                // On failure the switch is flipped back quietly. Example: the user turns push on,
                // the request fails, and the switch returns to off without a second request.
                SetQuietly(() => PushNotifications = !enabled);
            }
        }

        private async void UpdateEmailNotifications(bool enabled)
        {
            if (await SendUpdate(() => _userService.UpdateEmailNotificationState(enabled)))
                _userPreference.EmailNotificationEnabled = enabled;
            else
                SetQuietly(() => EmailNotifications = !enabled);
        }

        private async void UpdateSmsNotifications(bool enabled)
        {
            if (await SendUpdate(() => _userService.UpdateSmsNotificationState(enabled)))
                _userPreference.SmsNotificationEnabled = enabled;
            else
                SetQuietly(() => SmsNotifications = !enabled);
        }

        private async void OnOutOfTownChanged(ProfileItem item)
        {
            // Reverts made through SetQuietly also raise this callback from ProfileItem. This
            // check stops them from being sent.
            if (_isLoading)
                return;

            // The new value is captured before the await, so the revert below restores its
            // opposite even if the row changes in between.
            var outOfTown = item.OutOfTown;
            // The whole Profile is sent. ProfileItem has already written the new OutOfTown value
            // into it before calling this method.
            if (!await SendUpdate(() => _userService.UpdateProfile(item.Profile)))
                SetQuietly(() => item.OutOfTown = !outOfTown);
        }

        /// <summary>
        /// Sends one change. False when offline, refused or failed; a 401 also signs out.
        /// </summary>
        private async Task<bool> SendUpdate(Func<Task<IApiResponse<bool>>> update)
        {
            // Offline counts as a failure, so the caller flips the switch back.
            if (!await NetworkHelpers.HasInternetConnection(true))
                return false;

            IsBusy = true;
            UserDialogs.Instance.ShowLoading("");

            IApiResponse<bool> response = null;
            try
            {
                response = await update();
            }
            catch (Exception)
            {
            }

            UserDialogs.Instance.HideLoading();
            // Loading and busy are cleared before any redirect, so nothing stays covered if the
            // app changes pages.
            IsBusy = false;

            bool redirectToLogin = false;
            // Success needs all three: a response, a status that CheckResponseStatus accepts, and
            // Data true. A response with Data false is a refusal and returns false.
            bool success = response != null && CheckResponseStatus(response.StatusCode, out redirectToLogin) && response.Data;

            if (redirectToLogin)
                await AppCore.GoToMainPage(redirectToLogin);

            return success;
        }

        private void SetQuietly(Action set)
        {
            // The finally block clears the flag even if the assignment throws, so later user
            // changes still get sent.
            _isLoading = true;
            try
            {
                set();
            }
            finally
            {
                _isLoading = false;
            }
        }

        #endregion

        #region Commands

        public ICommand BackCommand
        {
            get
            {
                // Each read of this property builds a new command. It closes the modal page.
                return new Command(async () =>
                {
                    await NavigationManager.NavigateBackModalAsync();
                });
            }
        }

        #endregion
    }
}
