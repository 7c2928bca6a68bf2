/*
 * Code-behind for the reservations list: it forwards appearing to the view model and manages
 * beacon ranging when the page goes away.
 */
using Calmeno.Library.Composition;
using SYBEZO.Core.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SYBEZO.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyReservationsPage : ContentPage
    {
        IMyReservationsPageVM VM => BindingContext as IMyReservationsPageVM;
        public MyReservationsPage()
        {
			BindingContext = CompositionProvider.Current.ResolveVM("MyReservationsPageVM");
			InitializeComponent();
        }

        protected override bool OnBackButtonPressed()
        {
            return true;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            VM.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Ranging stops on leaving, except while the view model flags a detail page as
            // opening, so it keeps running under the detail page.
            if (!VM.IsDetailPageOpening)
            {
                VM.StopRangingBeacon();
            }
        }
    }
}
