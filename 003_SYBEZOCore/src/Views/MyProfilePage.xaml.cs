/*
 * Code-behind that binds the profile view model and disables back navigation by reporting the back
 * press as handled.
 */
using Calmeno.Library.Composition;
using SYBEZO.Core.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SYBEZO.Core.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyProfilePage : ContentPage
    {
        IMyProfilePageVM VM => BindingContext as IMyProfilePageVM;
        public MyProfilePage()
        {
			BindingContext = CompositionProvider.Current.ResolveVM("MyProfilePageVM");
			InitializeComponent();
        }

		protected override bool OnBackButtonPressed()
		{
            return true;
        }
    }
}
