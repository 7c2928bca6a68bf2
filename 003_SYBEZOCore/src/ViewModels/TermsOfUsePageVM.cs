/*
 * Shows the terms of use in one of two modes, chosen by the "IsDisplayOnly" navigation parameter.
 * Display-only mode fetches the terms from the content service in the background and shows a
 * go-back control. Accept mode shows the HTML passed in by the caller along with an acceptance
 * description. The Accept and Back commands report the user's choice through ITermsOfUseMessenger.
 * The "ShowTerms" message, received from TermsOfUseMessenger, toggles the confirm buttons, and
 * Dispose removes that subscription.
 */
using System;
using Xamarin.Forms;
using System.Composition;
using System.Windows.Input;
using Calmeno.Library.Composition;
using SYBEZO.Core.Interfaces;
using SYBEZO.Core.Messages;
using SYBEZO.Core.Models;
using SYBEZO.Core.Mvvm;
using Acr.UserDialogs;
using System.Threading.Tasks;
using SYBEZO.Core.Helpers;
using Prism.Navigation;

namespace SYBEZO.Core.ViewModels
{
    /// <summary>
    /// Exported under the name "TermsOfUsePageVM".
    /// </summary>
    [ExportViewModel(nameof(TermsOfUsePageVM))]
    public class TermsOfUsePageVM : BaseNavigationViewModel, IExportViewModel, ITermsOfUsePageVM
    {
        #region Fields
        private IContentService _contentService;
        private ITermsOfUseMessenger _messenger;
        IAppResourceManager _appResourceManager;

        bool _isBackgroundTitleVisible;
        string _acceptTCDescription;
        bool _goBackIsVisible;

        string _htmlContent;
        bool _isShowConfirmButtonPanel;

        #endregion

        #region Dependencies
        [Import]
        public IAppCore AppCore { get; set; }

        [Import]
        public INetworkHelpers NetworkHelpers { get; set; }

        [Import]
        public IAppSetupEx AppSetup { get; set; }

        #endregion

        #region Constructors
        [ImportingConstructor]
        public TermsOfUsePageVM(IContentService contentService, ITermsOfUseMessenger messager, IPlatformServiceEx platformService, 
            IAppResourceManager appResourceManager) : base(platformService)
        {
            _contentService = contentService;
            _messenger = messager;
            _appResourceManager = appResourceManager;

            var title = _appResourceManager.GetString("TermsOfUse");
            Title = title;

            // Unsubscribing first means this instance holds only one "ShowTerms" handler.
            MessagingCenter.Unsubscribe<TermsOfUseMessenger, bool>(this, "ShowTerms");
            MessagingCenter.Subscribe<TermsOfUseMessenger, bool>(this, "ShowTerms",
                   (sender, showPanel) =>
                   {
                       IsShowConfirmButtonPanel = showPanel;
                   });
        }

        #endregion

        #region INotifyPropertyChanged implementation

        /// <summary>
        /// Empty when AppSetup has not been imported or its URL is null.
        /// </summary>
        public string TermsOfUseUrl => AppSetup?.TermsOfUseUrl ?? "";

        public bool IsBackgroundTitleVisible
        {
            get { return _isBackgroundTitleVisible; }
            set { SetProperty(ref _isBackgroundTitleVisible, value); }
        }

        public string AcceptTCDescription
        {
            get { return _acceptTCDescription; }
            set { SetProperty(ref _acceptTCDescription, value); }
        }

        public bool GoBackIsVisible
        {
            get { return _goBackIsVisible; }
            set { SetProperty(ref _goBackIsVisible, value); }
        }

        public string HtmlContent
        {
            get { return _htmlContent; }
            set { SetProperty(ref _htmlContent, value); }
        }

        public bool IsShowConfirmButtonPanel
        {
            get { return _isShowConfirmButtonPanel; }
            set { SetProperty(ref _isShowConfirmButtonPanel, value); }
        }
        #endregion


        #region Navigation
        public ICommand BackCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // Reports the terms as not accepted, then goes to the main page rather than
                    // closing the modal.
                    _messenger.NotifyAcceptedTerms(false);
                    await AppCore.GoToMainPage();
                });
            }
        }

        public ICommand AcceptCommand
        {
            get
            {
                return new Command(() =>
                {
                    // Reports acceptance and then closes the modal. The close is not awaited, so
                    // the command returns before the modal is gone.
                    _messenger.NotifyAcceptedTerms(true);
                    NavigationManager.NavigateBackModalAsync();
                });
            }
        }
        #endregion
        #region PageLifeCycle
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            // fetch parameter
            bool isDisplayOnly = false;
            // With no parameters or no key, the page falls into accept mode (isDisplayOnly false).
            if ((parameters != null) && parameters.ContainsKey("IsDisplayOnly"))
                isDisplayOnly = (bool)parameters["IsDisplayOnly"];

            if ((parameters != null) && parameters.ContainsKey("HtmlContent"))
                HtmlContent = (string)parameters["HtmlContent"];

            // In display-only mode the go-back control is visible and the acceptance text is
            // empty.
            if (isDisplayOnly)
            {
                // ok just display the policy for reading
                GoBackIsVisible = true;
                AcceptTCDescription = "";
            }
            else
            {
                GoBackIsVisible = false;
                AcceptTCDescription = _appResourceManager.GetString("AcceptTCDescription");
            }

            // update the html page content
            if (isDisplayOnly)
                LoadContent();
            else
            {
                // In accept mode the content is never fetched. Missing HTML from the caller is
                // replaced by the "NoContentHtmlText" resource.
                if (String.IsNullOrEmpty(HtmlContent))
                {
                    HtmlContent = _appResourceManager.GetString("NoContentHtmlText");
                }
            }
        }

        #endregion

        /// <summary>
        /// Get content function
        /// </summary>
        public void LoadContent()
        {
            // Runs on the thread pool and is not awaited, so LoadContent returns at once and
            // HtmlContent changes later.
            Task.Run(async () =>
            {
                // Offline, the method returns early and leaves HtmlContent as it was.
                if (await NetworkHelpers.HasInternetConnection() == false)
                {
                    return;
                }

                IsBusy = true;

                UserDialogs.Instance.ShowLoading("");

                var start = DateTime.Now;

                var result = await _contentService.GetContent(ContentType.TermsOfUse);

                var initialDelaySnap = DateTime.Now - start;
                // Example: a 400 ms fetch waits a further full second, so the loading dialog shows
                // for about 1.4 s.
                if (initialDelaySnap.TotalMilliseconds < 1000)
                    await Task.Delay(1000);

                UserDialogs.Instance.HideLoading();

                bool previousPage;

                // The fetched text is used only when the base status check passes and the text is
                // not blank; otherwise the placeholder resource is shown. The previousPage output
                // is not used here.
                if (CheckResponseStatus(result.StatusCode, out previousPage) && !string.IsNullOrWhiteSpace(result.Data))
                {
                    HtmlContent = result.Data;
                }
                else
                {
                    HtmlContent = _appResourceManager.GetString("NoContentHtmlText");
                }

                IsBusy = false;
            });
        }

        /// <summary>
        /// Stops "ShowTerms" updates for this instance. Until this runs, the constructor's
        /// subscription stays active.
        /// </summary>
        public void Dispose()
        {
            MessagingCenter.Unsubscribe<TermsOfUseMessenger, bool>(this, "ShowTerms");
        }
    }
}
