/*
 * Shows the signed-in user's locker access code and a QR image of it. Each navigation to the page
 * reads the stored code from user preferences and asks the platform service to render it. Both
 * values go through SetProperty, so the view redraws them. BackCommand closes the modal page.
 */
using System.Windows.Input;
using Calmeno.Library.Composition;
using Prism.Navigation;
using SYBEZO.Core.Interfaces;
using SYBEZO.Core.Mvvm;
using Xamarin.Forms;
using System.Composition;

namespace SYBEZO.Core.ViewModels
{
    /// <summary>
    /// Shows the signed-in user's locker access code and its QR code. Nothing is fetched: the code
    /// is the one stored from the profile at sign-in.
    /// </summary>
    [ExportViewModel(nameof(MyAccessPageVM))]
    public class MyAccessPageVM : BaseViewModel, IMyAccessPageVM
    {
        #region Fields

        private IUserPreferenceEx _userPreference;
        private IPlatformServiceEx _platformService;

        private string _lockerAccessCode;
        private byte[] _qrCodeImage;

        #endregion

        #region Constructor

        [ImportingConstructor]
        public MyAccessPageVM(IUserPreferenceEx userPreference, IPlatformServiceEx platformService, IAppResourceManager appResourceManager)
            : base(platformService)
        {
            _userPreference = userPreference;
            _platformService = platformService;

            // The title is looked up once, at construction, from the app's resources.
            Title = appResourceManager.GetString("MyAccess");
        }

        #endregion

        #region Properties

        public string LockerAccessCode
        {
            get { return _lockerAccessCode; }
            set { SetProperty(ref _lockerAccessCode, value); }
        }

        /// <summary>
        /// The code's QR image as PNG bytes; a blank code gives none.
        /// </summary>
        public byte[] QrCodeImage
        {
            get { return _qrCodeImage; }
            set { SetProperty(ref _qrCodeImage, value); }
        }

        #endregion

        #region Members

        public void InitVM()
        {
            // The code comes from preferences. MyProfilePageVM.LoadProfile rewrites it whenever a
            // profile arrives, so a later visit here shows the newer code.
            LockerAccessCode = _userPreference.LockerAccessCode;

            // This reads the property set on the line above, so the image always matches the code
            // shown. Reversing the two lines would render the previous code.
            QrCodeImage = _platformService.GenerateQrCodeImage(LockerAccessCode);
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            // The data is reloaded on every visit rather than in the constructor, so changes made
            // elsewhere since the last visit appear.
            InitVM();
        }

        #endregion

        #region Commands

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
    }
}
