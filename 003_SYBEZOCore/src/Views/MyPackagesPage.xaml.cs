/*
 * Code-behind for the packages list. It binds its view model, forwards appearing to it, and
 * reloads packages whenever a PushNotificationMessenger sends ForceRefreshInAllPackage.
 */
using System;
using Calmeno.Library.Composition;
using SYBEZO.Core.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SYBEZO.Core.Messages;
using SYBEZO.Core.Helpers;

namespace SYBEZO.Core.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MyPackagesPage : ContentPage
	{
		IMyPackagesPageVM VM => BindingContext as IMyPackagesPageVM;

		public MyPackagesPage()
		{
			BindingContext = CompositionProvider.Current.ResolveVM("MyPackagesPageVM");
			InitializeComponent();
			hideableToolbarItem.Parent = this;

			// Removing any earlier subscription first leaves this page with at most one handler
			// for the message.
			MessagingCenter.Unsubscribe<PushNotificationMessenger>(this, "ForceRefreshInAllPackage");
			MessagingCenter.Subscribe<PushNotificationMessenger>(this, "ForceRefreshInAllPackage", (messenger) =>
			{
				// The message callback is a synchronous lambda, so the async load goes through
				// AsyncHelper.RunSync instead of an await.
				AsyncHelper.RunSync(async () =>
				{
					await VM.LoadPackages(false);
				});
			});
		}

        protected override bool OnBackButtonPressed()
		{
            return true;
        }

		protected override void OnAppearing()
		{
            base.OnAppearing();
			VM.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }
    }
}
