/*
 * Code-behind deriving from BaseViewPage that binds the sign-up view model and blocks back
 * navigation.
 */
using Calmeno.Library.Composition;
using SYBEZO.Core.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SYBEZO.Core.Mvvm;
using SYBEZO.Core.Helpers.Behaviors;

namespace SYBEZO.Core.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SignUpPage : BaseViewPage
    {
		ISignUpPageVM VM => BindingContext as ISignUpPageVM;
        public SignUpPage()
        {
			BindingContext = CompositionProvider.Current.ResolveVM("SignUpPageVM");
			InitializeComponent();
        }

		/// <summary>
		/// True consumes the hardware back press.
		/// </summary>
		protected override bool OnBackButtonPressed()
		{
            return true;
        }
    }
}
