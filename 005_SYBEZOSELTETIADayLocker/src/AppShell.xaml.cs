/*
 * Builds the app's Shell: it resolves its view model through the composition provider, fills the
 * flyout with items the view model supplies, and registers a detail route. It logs each
 * navigation, records the location it reached for later logging, and passes the navigation on to
 * the view model, while swallowing the hardware back button.
 */
using Calmeno.Library.Composition;
using SYBEZO.Core.Controls;
using SYBEZO.Core.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SYBEZO.SELTETIA.DayLocker
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AppShell : Shell
    {
        private string _currentLocation;

        /// <summary>
        /// Null when the binding context is not an IAppShellVM.
        /// </summary>
        private ViewModels.IAppShellVM VM => BindingContext as ViewModels.IAppShellVM;

        public AppShell()
        {
            BindingContext = CompositionProvider.Current.ResolveVM("AppShellVM");
            InitializeComponent();
            // Must follow InitializeComponent, because the PageStyle resource and myshell exist
            // only after the XAML has loaded.
            GetLockerFlyoutItems();
            RegisterRoutes();
        }

        private void GetLockerFlyoutItems()
        {
            foreach (var item in VM.GetLockerFlyoutItems())
            {
                // The cast throws if the PageStyle key is absent from Resources.
                item.Style = (Style)Resources["PageStyle"];
                myshell.Items.Add(item);
            }
        }

        protected override void OnNavigating(ShellNavigatingEventArgs args)
        {
            base.OnNavigating(args);

            DebugHelper.WriteLine($"OnNavigating => Location:{args.Current?.Location}: Source: {args.Source} -> Target: {args.Target}");

        }

        protected override void OnNavigated(ShellNavigatedEventArgs args)
        {

            base.OnNavigated(args);
            DebugHelper.WriteLine($"OnNavigated => Location:{args.Current?.Location}: Source: {args.Source} <- Previous: {args.Previous}");

            // Kept only so the back-button log can report where the user was.
            _currentLocation = args.Current?.Location.ToString();
            VM?.OnNavigated(args);
        }

        private void RegisterRoutes()
        {
            // Lets navigation by the name packagedetail push PackageDetailPage, which has no
            // flyout entry.
            Routing.RegisterRoute("packagedetail", typeof(Core.Views.PackageDetailPage));
        }

        protected override bool OnBackButtonPressed()
        {
            DebugHelper.WriteLine($"OnBackButtonPressed => Location:{_currentLocation}");

            // True marks the press as handled, so hardware back never pops a page or leaves the
            // app.
            return true;
        }
    }
}
