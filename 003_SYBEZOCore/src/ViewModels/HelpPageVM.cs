/*
 * Loads help HTML from the content service each time the page is navigated to, and shows fallback
 * text when nothing usable comes back. LoadContent runs on a background task: it checks
 * connectivity, shows a loading dialog for at least about a second, and lets CheckResponseStatus
 * judge the response. An unauthorized response sends the app to the main page through AppCore.
 */
using Acr.UserDialogs;
using Prism.Navigation;
using System;
using System.Composition;
using System.Threading.Tasks;
using System.Windows.Input;
using SYBEZO.Core.Helpers;
using SYBEZO.Core.Interfaces;
using SYBEZO.Core.Mvvm;
using Xamarin.Forms;

namespace SYBEZO.Core.ViewModels
{
    [Calmeno.Library.Composition.ExportViewModel("HelpPageVM")]
    public class HelpPageVM : BaseNavigationViewModel, IHelpPageVM
    {
        #region Fields

        IContentService _contentService;
        IAppResourceManager _appResourceManager;

        bool _isBackgroundTitleVisible;
        string _htmlContent;

        #endregion

        #region Dependencies
        [Import]
        public IAppCore AppCore { get; set; }

        [Import]
        public INetworkHelpers NetworkHelpers { get; set; }

        #endregion

        #region Constructor
        /// <summary>
        /// HelpUrl reads from this import and falls back to an empty string when AppSetup or its
        /// HelpUrl is null.
        /// </summary>
        [Import]
        public IAppSetupEx AppSetup { get; set; }

        [ImportingConstructor]
        public HelpPageVM(IContentService contentService, IPlatformServiceEx platformService, IAppResourceManager appResourceManager)
            : base(platformService)
        {
            _contentService = contentService;
            _appResourceManager = appResourceManager;
            var title = _appResourceManager.GetString("Help");
            Title = title;            
        }
        #endregion

        #region Properties

        public string HelpUrl => AppSetup?.HelpUrl ?? "";

        public bool IsBackgroundTitleVisible
        {
            get { return _isBackgroundTitleVisible; }
            set { SetProperty(ref _isBackgroundTitleVisible, value); }
        }

        public string HtmlContent
        {
            get { return _htmlContent; }
            set
            {
                _htmlContent = value;
                RaisePropertyChanged(nameof(HtmlContent));
            }
        }

        #endregion

        #region Members
        /// <summary>
        /// Fire-and-forget: the method returns at once, and IsBusy and HtmlContent are set later
        /// from the background task.
        /// </summary>
        public void LoadContent()
        {
            Task.Run(async () =>
            {

                // With no connection it returns before showing the loader, leaving HtmlContent
                // unchanged.
                if (!await NetworkHelpers.HasInternetConnection(true)) return;

                IsBusy = true;
                UserDialogs.Instance.ShowLoading("");

                var start = DateTime.Now;

                // retrieve the content
                var result = await _contentService.GetContent(ContentType.Help);

                // A fixed 1000 ms delay is added when the call takes under a second, so a 200 ms
                // fetch keeps the loader up for about 1.2 s.
                var diff = (DateTime.Now - start);
                if (diff.TotalMilliseconds < 1000)
                    await Task.Delay(1000);

                UserDialogs.Instance.HideLoading();

                bool isUnauthorized;
                // Content is shown only when CheckResponseStatus accepts the status code and Data
                // is not blank. Whitespace-only data or a rejected status shows the
                // "NoContentHtmlText" resource instead.
                if (CheckResponseStatus(result.StatusCode, out isUnauthorized) && !string.IsNullOrWhiteSpace(result.Data))
                {
                    HtmlContent = result.Data;
                }
                else
                {
                    HtmlContent = _appResourceManager.GetString("NoContentHtmlText");
                }

                IsBusy = false;

                // Handled after IsBusy is cleared. The unauthorized flag is passed to
                // GoToMainPage.
                if (isUnauthorized)
                {
                    await AppCore.GoToMainPage(isUnauthorized);
                }
            });
            
        }

        /// <summary>
        /// Reloads the content on every navigation to the page.
        /// </summary>
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            LoadContent();
        }
        #endregion


        #region Commands
        /// <summary>
        /// Closes the page as a modal rather than routing to a named page.
        /// </summary>
        public ICommand GoBackCommand
        {
            get
            {
                return new Command(async () =>
                {
                    await NavigationManager.NavigateBackModalAsync(null);
                });
            }
        }

        #endregion
    }
}
