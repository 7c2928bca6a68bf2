/*
 * Code-behind for a history screen with two date-style entry fields. It binds a view model
 * resolved by name, wires tap recognizers so that tapping each icon focuses its text field, and
 * blocks hardware back navigation.
 */
using Calmeno.Library.Composition;
using SYBEZO.Core.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SYBEZO.Core.Mvvm;


namespace SYBEZO.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LockerHistoryPage : ContentPage
    {
        /// <summary>
        /// The as-cast yields null if the resolved binding context does not implement this
        /// interface.
        /// </summary>
        ILockerHistoryPageVM VM => BindingContext as ILockerHistoryPageVM;
        public LockerHistoryPage()
        {
            // Set before InitializeComponent, so elements built from the XAML inherit the view
            // model as their binding context.
            BindingContext = CompositionProvider.Current.ResolveVM("LockerHistoryPageVM");
            InitializeComponent();

            TapGestureRecognizer tgrFromIcon = new TapGestureRecognizer()
            { NumberOfTapsRequired = 1 };

            // Focus is queued onto the main thread, so it runs after the tap handler returns.
            tgrFromIcon.Tapped += (sender, e) =>
            {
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

            toIcon.GestureRecognizers.Add(tgrToIcon);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

        /// <summary>
        /// Returning true tells Xamarin.Forms the back press was handled, which cancels the default
        /// back navigation.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return true;
        }
    }
}
