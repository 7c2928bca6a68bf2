/*
 * Builds a Xamarin.Forms Shell whose binding context is a view model resolved by name, then fills
 * the shell with flyout items that view model supplies, each given the PageStyle resource.
 * Navigation events are logged, and after each navigation the current location is stored and
 * handed to the view model. Hardware back presses are logged and swallowed.
 */
using Calmeno.Library.Composition;
using SYBEZO.Core.Controls;
using SYBEZO.Core.Helpers;
using SYBEZO.Core.Resources;
using SYBEZO.SELTETIA.DayLocker.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SYBEZO.SELTETIA.DayLocker
{
    public partial class AppShellDayLocker : Shell
    {
        #region Private Members

        private string _currentLocation;
        #endregion

        #region Constructors

        private IAppShellVM VM => BindingContext as IAppShellVM;

        public AppShellDayLocker()
        {
            // The view model must be set before GetLockerFlyoutItems runs, because VM reads
            // BindingContext and is null until then.
            BindingContext = CompositionProvider.Current.ResolveVM("AppShellVM");
            InitializeComponent();
            GetLockerFlyoutItems();
            RegisterRoutes();
        }

        private void GetLockerFlyoutItems()
        {
            foreach (var element in VM.GetLockerFlyoutItems())
            {
                element.Style = (Style)Resources["PageStyle"];
                myshell.Items.Add(element);
            }
        }

        #endregion

        #region Overrride Methods


        protected override void OnNavigating(ShellNavigatingEventArgs args)
        {
            base.OnNavigating(args);

            DebugHelper.WriteLine($"OnNavigating => Location:{args.Current?.Location}: Source: {args.Source} -> Target: {args.Target}");
        }

        protected override void OnNavigated(ShellNavigatedEventArgs args)
        {
            base.OnNavigated(args);

            DebugHelper.WriteLine($"OnNavigated => Location:{args.Current?.Location}: Source: {args.Source} <- Previous: {args.Previous}");
            // Kept so OnBackButtonPressed can log where the press happened.
            _currentLocation = args.Current?.Location.ToString();
            VM?.OnNavigated(args);
        }

        void RegisterRoutes()
        {
        }

        protected override bool OnBackButtonPressed()
        {
            DebugHelper.WriteLine("OnBackButtonPressed => Location:" +_currentLocation);
            // Returning true marks the press as handled, so the shell never navigates back on it.
            return true;
        }

        #endregion
    }
}
