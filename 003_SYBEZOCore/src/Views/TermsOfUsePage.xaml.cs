/*
 * Code-behind for the terms of use page: binds the view model resolved under "TermsOfUsePageVM",
 * loads the XAML, and keeps the hardware back button from leaving the page.
 */
using Calmeno.Library.Composition;
using SYBEZO.Core.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SYBEZO.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TermsOfUsePage : ContentPage
    {
        public TermsOfUsePage()
        {
			BindingContext = CompositionProvider.Current.ResolveVM("TermsOfUsePageVM");
			InitializeComponent();
        }

		protected override bool OnBackButtonPressed()
		{
            return true;
        }
    }
}
