/*
 * Pushes pages onto the main page's navigation stack and hands the new page's view model its
 * parameters; Shell routes go through Shell.Current instead. The one shared instance keeps the
 * INavigation it is given, so SetNavigation must run before any push or pop, or those calls fail
 * on a null _navigation.
 */
using System;
using System.Composition;
using System.Threading.Tasks;
using Prism.Navigation;
using SYBEZO.Core.Mvvm;
using Xamarin.Forms;

namespace SYBEZO.Core.Navigation
{
    [Export(typeof(INavigationManager)), Shared]
    public class NavigationManager : INavigationManager
    {
        private const string ParentPageKey = "__NavigationParentPage";

        private INavigation _navigation;

        public void SetNavigation(INavigation navigation)
        {
            _navigation = navigation;
        }

        /// <summary>
        /// The route alone decides the stack ("//" starts a new one), so mode adds nothing.
        /// </summary>
        public Task GoToAsync(string route, INavigationParameters parameters = null, NavigationMode mode = NavigationMode.New)
        {
            return Shell.Current.GoToAsync(route);
        }

        public Task NavigateAsync(Type pageType, INavigationParameters parameters, object viewModel)
        {
            return ShowAsync(pageType, parameters, viewModel, _navigation.PushAsync);
        }

        public Task NavigateModalAsync(Type pageType, INavigationParameters parameters = null, object viewModel = null)
        {
            return ShowAsync(pageType, parameters, viewModel, _navigation.PushModalAsync);
        }

        /// <summary>
        /// Closes the top modal page; the page below is left as it was.
        /// </summary>
        public Task NavigateBackModalAsync(INavigationParameters parameters = null)
        {
            return _navigation.PopModalAsync();
        }

        private async Task ShowAsync(Type pageType, INavigationParameters parameters, object viewModel, Func<Page, Task> push)
        {
            // The page type needs a public parameterless constructor, and it must be a Page or the
            // cast throws.
            var page = (Page)Activator.CreateInstance(pageType);
            // Null parameters become an empty set, so OnNavigatedTo never receives null from here.
            parameters = parameters ?? new NavigationParameters();
            if (viewModel != null)
                parameters.Add(ParentPageKey, viewModel);

            // OnNavigatedTo runs after the push completes, and only when the page's BindingContext
            // is a BaseViewModel; otherwise the parameters are dropped.
            await push(page);
            (page.BindingContext as BaseViewModel)?.OnNavigatedTo(parameters);
        }
    }
}
