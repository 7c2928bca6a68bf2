/*
 * Code-behind that binds the package detail view model; because back is not overridden, default
 * back navigation stays enabled, unlike the list pages.
 */
using Calmeno.Library.Composition;
using SYBEZO.Core.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SYBEZO.Core.Mvvm;

namespace SYBEZO.Core.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PackageDetailPage : ContentPage
	{
		IPackageDetailPageVM VM => BindingContext as IPackageDetailPageVM;

		public PackageDetailPage()
		{
			BindingContext = CompositionProvider.Current.ResolveVM("PackageDetailPageVM");
			InitializeComponent();
		}

		protected override void OnAppearing()
		{
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }
    }
}
