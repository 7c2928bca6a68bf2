using System.ComponentModel;
using Calmeno.Library.Composition;
using SYBEZO.Core.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SYBEZO.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BrowserPage : ContentPage
    {
        BrowserPageVM VM => BindingContext as BrowserPageVM;
        public BrowserPage()
        {
			// Set before InitializeComponent so XAML bindings resolve against this view model.
			BindingContext = CompositionProvider.Current.ResolveVM("BrowserPageVM");
			InitializeComponent();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // The view model's OnNavigatedTo only takes the title and SourceUrl, and it runs after
            // the page is pushed. Without an address yet, the load waits until it is set.
            if (string.IsNullOrEmpty(VM.SourceUrl))
            {
                VM.PropertyChanged -= VM_PropertyChanged;
                VM.PropertyChanged += VM_PropertyChanged;
                return;
            }

            await VM.LoadContent();
        }

        async void VM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(BrowserPageVM.SourceUrl) || string.IsNullOrEmpty(VM.SourceUrl))
                return;

            VM.PropertyChanged -= VM_PropertyChanged;
            await VM.LoadContent();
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
