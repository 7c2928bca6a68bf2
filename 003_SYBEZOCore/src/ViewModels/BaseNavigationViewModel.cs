using System.Linq;
using Xamarin.Forms;
using SYBEZO.Core.Interfaces;
using SYBEZO.Core.Mvvm;

namespace SYBEZO.Core.ViewModels
{
    /// <summary>
    /// Base view model that carries an INavigation for the page-stack checks below.
    /// </summary>
    public class BaseNavigationViewModel : BaseViewModel
    {
        INavigation _navigation;

        public BaseNavigationViewModel()
        {
        }

        public BaseNavigationViewModel(IPlatformServiceEx platformService) : base(platformService)
        {

        }

        public INavigation Navigation
        {
            get { return _navigation; }
            set { SetProperty(ref _navigation, value); }
        }

        /// <summary>
        /// Checks whether a page of the same type is not yet on the navigation stack.
        /// </summary>
        /// <returns><c>true</c>, if the page could be pushed, <c>false</c> otherwise.</returns>
        /// <param name="page">Page.</param>
        public bool TryPushAsync(Page page)
        {
            // Pushes nothing. It returns false when a page of exactly the same runtime type is
            // already on the stack. Navigation must be set before calling.
            if (Navigation.NavigationStack.FirstOrDefault(x => x.GetType().Equals(page.GetType())) != null)
                return false;

            return true;
        }

        /// <summary>
        /// Checks whether the modal navigation stack is empty.
        /// </summary>
        /// <returns><c>true</c>, if the page could be pushed, <c>false</c> otherwise.</returns>
        /// <param name="page">Page.</param>
        public bool TryPushModalAsync(Page page)
        {
            // Returns false whenever any modal is open, whatever its type.
            if (Navigation.ModalStack.Count > 0)
                return false;

            return true;
        }
    }
}
