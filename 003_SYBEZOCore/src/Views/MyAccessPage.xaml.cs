/*
 * Code-behind that binds the access view model and keeps the user on this page by swallowing the
 * back button.
 */
using Calmeno.Library.Composition;
using SYBEZO.Core.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SYBEZO.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyAccessPage : ContentPage
    {
        IMyAccessPageVM VM => BindingContext as IMyAccessPageVM;
        public MyAccessPage()
        {
			BindingContext = CompositionProvider.Current.ResolveVM("MyAccessPageVM");
			InitializeComponent();
        }

		/// <summary>
		/// True marks the back press as handled, so no navigation occurs.
		/// </summary>
		protected override bool OnBackButtonPressed()
		{
            return true;
        }
    }
}
