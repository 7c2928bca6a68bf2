/*
 * Builds the personal app shell by resolving its view model by name, adding the model's flyout
 * items with a shared style and registering a detail route. Each navigation is logged, its
 * location kept and the event passed on to the view model.
 */
using SYBEZO.Core.Views;
using Xamarin.Forms;
using Calmeno.Library.Composition;
using SYBEZO.SELTETIA.DayLocker.ViewModels;
using SYBEZO.Core.Helpers;

namespace SYBEZO.SELTETIA.DayLocker
{
    public partial class AppShellPersonal : Shell
    {
        private IAppShellVM VM => BindingContext as IAppShellVM;

        private string _currentLocation;

        public AppShellPersonal()
        {
            // Set before the flyout step, which reads its items through VM from this binding
            // context.
            BindingContext = CompositionProvider.Current.ResolveVM("AppShellVM");

            InitializeComponent();

            GetLockerFlyoutItems();
            RegisterRoutes();
        }
        
        private void GetLockerFlyoutItems()
        {
            // 화면 유형에 따른 Flyout 메뉴 구성하기
            foreach(var flyoutItem in VM.GetLockerFlyoutItems())
            {
                // PageStyle comes from the XAML resources, so this step must run after
                // InitializeComponent.
                flyoutItem.Style = (Style)Resources["PageStyle"];
                myshell.Items.Add(flyoutItem);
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

            // Stays null when there is no current state, and is only used in the back-button log.
            _currentLocation = args.Current?.Location.ToString();

            VM?.OnNavigated(args);
        }

        void RegisterRoutes()
        {
            Routing.RegisterRoute("packagedetail", typeof(PackageDetailPage));
        }

        protected override bool OnBackButtonPressed()
        {
            DebugHelper.WriteLine("OnBackButtonPressed => Location:" + _currentLocation);

            // Returning true marks the back press as handled, so the default back action does not
            // run.
            return true;
        }
    }
}
