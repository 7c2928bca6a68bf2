/*
 * Code-behind for the login screen: it binds the login view model and, only for the SSL app type,
 * switches the user id field to an email keyboard with email validation behavior.
 */
using SYBEZO.Core.Helpers.Behaviors;
using Calmeno.Library.Composition;
using SYBEZO.Core.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


using SYBEZO.Core.Helpers;
using SYBEZO.Core.Mvvm;

namespace SYBEZO.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : BaseViewPage
    {
		ILoginPageVM VM => BindingContext as ILoginPageVM;
        public LoginPage()
        {
			
            BindingContext = CompositionProvider.Current.ResolveVM("LoginPageVM");
            InitializeComponent();
			// Compares the enums by their integer values; VM must be non-null here, or this line
			// throws.
			if ((int)VM.AppType == (int)AppType.SSL)
			{
                UserId1.Keyboard = Keyboard.Email;
				UserId1.Behaviors.Add(new EmailBehavior());
			}
			
        }
    }

}
