/*
 * Code-behind for the lockers list: it binds the view model, attaches a toolbar item to the page,
 * forwards appearing to the view model and blocks back navigation.
 */
using Calmeno.Library.Composition;
using SYBEZO.Core.ViewModels;
using Xamarin.Forms.Xaml;
using Xamarin.Forms;

namespace SYBEZO.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyLockersPage : ContentPage
    {
		IMyLockersPageVM VM => BindingContext as IMyLockersPageVM;


		public MyLockersPage()
        {
            BindingContext = CompositionProvider.Current.ResolveVM("MyLockersPageVM");
            InitializeComponent();

            // Setting Parent links the item into this page's element tree, so it inherits the
            // page's binding context.
            hideableToolbarItem.Parent = this;
        }

		protected override bool OnBackButtonPressed()
		{
            return true;
        }

		protected override void OnAppearing()
		{
            base.OnAppearing();
			// Runs after base.OnAppearing, so the view model reacts once the page is shown.
			VM.OnAppearing();
        }

		protected override void OnDisappearing()
		{
            base.OnDisappearing();
		}
    }
}
