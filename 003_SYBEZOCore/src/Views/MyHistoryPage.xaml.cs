/*
 * Code-behind for a personal history view with a from field and a to field. After binding its
 * named view model, it attaches a single-tap recognizer to each icon that moves focus into the
 * matching entry. Back presses are consumed.
 */
using Calmeno.Library.Composition;
using SYBEZO.Core.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SYBEZO.Core.Mvvm;


namespace SYBEZO.Core.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyHistoryPage : ContentPage
    {
        IMyHistoryPageVM VM => BindingContext as IMyHistoryPageVM;

        public MyHistoryPage()
        {
            BindingContext = CompositionProvider.Current.ResolveVM("MyHistoryPageVM");
            InitializeComponent();

            // Both recognizers fire on one tap.
            TapGestureRecognizer tgrFromIcon = new TapGestureRecognizer()
            { NumberOfTapsRequired = 1 };

            tgrFromIcon.Tapped += (sender, e) =>
            {
                // Focus is posted to the UI thread instead of being called directly in the gesture
                // callback.
                Device.BeginInvokeOnMainThread(() =>
                {
                    fromTxt.Focus();
                });
            };

            fromIcon.GestureRecognizers.Add(tgrFromIcon);

            TapGestureRecognizer tgrToIcon = new TapGestureRecognizer()
            { NumberOfTapsRequired = 1 };

            tgrToIcon.Tapped += (sender, e) =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    toTxt.Focus();
                });
            };

            // The icons come from the XAML, so these calls must follow InitializeComponent.
            toIcon.GestureRecognizers.Add(tgrToIcon);
        }


        protected override void OnAppearing()
        {
            base.OnAppearing();
        }


        /// <summary>
        /// Returning true stops the platform back action.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return true;
        }
    }
}
