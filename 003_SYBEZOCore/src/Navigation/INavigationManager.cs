using System;
using System.Threading.Tasks;
using Prism.Navigation;
using Xamarin.Forms;

namespace SYBEZO.Core.Navigation
{
    public interface INavigationManager
    {
        /// <summary>
        /// The navigation of the main page, which pages are pushed on.
        /// </summary>
        void SetNavigation(INavigation navigation);
        /// <summary>
        /// Shell navigation; a route starting with "//" replaces the stack.
        /// </summary>
        Task GoToAsync(string route, INavigationParameters parameters = null, NavigationMode mode = NavigationMode.New);
        /// <summary>
        /// Pushes a new page of pageType; its view model gets the parameters plus the caller's
        /// view model under "__NavigationParentPage".
        /// </summary>
        Task NavigateAsync(Type pageType, INavigationParameters parameters, object viewModel);
        Task NavigateModalAsync(Type pageType, INavigationParameters parameters = null, object viewModel = null);
        Task NavigateBackModalAsync(INavigationParameters parameters = null);
    }
}
