using Calmeno.Library.Composition;
using SYBEZO.Core.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SYBEZO.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContactUsPage : ContentPage
    {
        IContactUsPageVM VM => BindingContext as IContactUsPageVM;
        public ContactUsPage()
        {
			// Set before InitializeComponent so XAML bindings resolve against this view model.
			BindingContext = CompositionProvider.Current.ResolveVM("ContactUsPageVM");
			InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The view model does not load on navigation, so the content is fetched each time the
            // page is shown.
            VM.LoadContent();
        }

		/// <summary>
		/// Returning true blocks the hardware back button on this page.
		/// </summary>
		protected override bool OnBackButtonPressed()
		{
            return true;
        }
    }
}
