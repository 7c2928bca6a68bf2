/*
 * Code-behind for the about page: binds the view model resolved under "AboutPageVM", loads the
 * XAML, and keeps the hardware back button from leaving the page.
 */
using Calmeno.Library.Composition;
using SYBEZO.Core.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SYBEZO.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutPage : ContentPage
    {
        public AboutPage()
        {
			BindingContext = CompositionProvider.Current.ResolveVM("AboutPageVM");
			InitializeComponent();
        }

		protected override bool OnBackButtonPressed()
		{
            return true;
        }
    }
}
