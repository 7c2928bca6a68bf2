using System.Composition;
using System.Net;
using Calmeno.Library.Composition;
using Prism.Mvvm;
using Prism.Navigation;
using SYBEZO.Core.Interfaces;
using SYBEZO.Core.Navigation;

namespace SYBEZO.Core.Mvvm
{
    /// <summary>
    /// Base of the page view models. It implements IExportViewModel so that every
    /// [ExportViewModel] part is assignable to that contract, as the composition container
    /// requires.
    /// </summary>
    public class BaseViewModel : BindableBase, IExportViewModel, IBaseViewModel
    {
        private string _title;
        private string _iconSource;
        private bool _isBusy;

        public BaseViewModel()
        {
        }

        /// <summary>
        /// The base itself needs nothing from the platform service.
        /// </summary>
        public BaseViewModel(IPlatformServiceEx platformService)
        {
        }

        /// <summary>
        /// Filled by the composition container when it creates the view model.
        /// </summary>
        [Import]
        public INavigationManager NavigationManager { get; set; }

        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }

        public string IconSource
        {
            get { return _iconSource; }
            set { SetProperty(ref _iconSource, value); }
        }

        public bool IsBusy
        {
            get { return _isBusy; }
            set { SetProperty(ref _isBusy, value); }
        }

        /// <summary>
        /// Called by the navigation manager once the page is shown; parameters may be null.
        /// </summary>
        public virtual void OnNavigatedTo(INavigationParameters parameters)
        {
        }

        /// <summary>
        /// True only for 200. redirectToLogin is true for 401, when the session has ended and the
        /// caller goes back to the login page.
        /// </summary>
        protected bool CheckResponseStatus(HttpStatusCode statusCode, out bool redirectToLogin)
        {
            redirectToLogin = statusCode == HttpStatusCode.Unauthorized;
            return statusCode == HttpStatusCode.OK;
        }
    }
}
