/*
 * Backs an about page: it shows a formatted version string, a fixed list of third-party library
 * names with license links, and whether to show a "powered by" note. The constructor fills every
 * displayed value, and it must create the link list before the method that adds entries to it. The
 * commands close the modal, open a selected license link in the external launcher, or open the
 * services page. The services command passes Title and SourceUrl navigation parameters, which
 * BrowserPageVM.OnNavigatedTo reads.
 */
using Acr.UserDialogs;
using Calmeno.Library.Composition;
using FluentValidation;
using Prism.Commands;
using Prism.Navigation;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Collections.ObjectModel;
using System.Text;
using System.Windows.Input;
using SYBEZO.Core.Helpers;
using SYBEZO.Core.Interfaces;
using SYBEZO.Core.Mvvm;
using SYBEZO.Core.Views;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SYBEZO.Core.ViewModels
{
	/// <summary>
	/// The container sets the property imports after the constructor returns, so the constructor
	/// uses its own appSetup parameter rather than the AppSetup property.
	/// </summary>
	[ExportViewModel(nameof(AboutPageVM))]
	public class AboutPageVM : BaseViewModel, IExportViewModel, IAboutPageVM
	{
		private string _versionNumber;
		IAppResourceManager _appResourceManager;
		private bool _isBackgroundTitleVisible;
		private readonly IList<LicenseLink> _links;
		private bool _loading;
		private DelegateCommand _messageLinkCommand;

		[System.Composition.Import] public INetworkHelpers NetworkHelpers { get; set; }
		[System.Composition.Import] public IAppCore AppCore { get; set; }
		[System.Composition.Import] public IAppSetupEx AppSetup { get; set; }

		public string VersionNumber
		{
			get => _versionNumber;
			// Besides notifying on VersionNumber, a change also raises PropertyChanged for
			// CompanyLogo, so bindings to that name refresh whenever the version text is set.
			set => SetProperty(ref _versionNumber, value, () => RaisePropertyChanged("CompanyLogo"));
		}

		public ObservableCollection<LicenseLink> LicenseLinks { get; private set; }
		public bool ShowPoweredBy { get; private set; }

		[System.Composition.ImportingConstructor]
		public AboutPageVM(IAppSetupEx appSetup,
			IAppResourceManager appResourceManager,
			IPlatformServiceEx platformService)
		{
			// Decided once at construction and raises no change notification, so only the
			// DayLocker app type hides the note.
			ShowPoweredBy = appSetup.AppType != AppType.DayLocker;

			_appResourceManager = appResourceManager;
			Title = "";
			// The Version resource acts as a format string; for example, a resource of "Version
			// {0}" and a platform value of 1.2.3 give "Version 1.2.3".
			VersionNumber = string.Format(appResourceManager.GetString("Version"), platformService.GetVersionNumber());
			IsBackgroundTitleVisible = true;

			// The list must exist before CreateMonkeyCollection runs, because that method appends
			// to it.
			_links = new List<LicenseLink>();
			CreateMonkeyCollection();
		}

		public bool IsBackgroundTitleVisible
		{
			get => _isBackgroundTitleVisible;
			set => SetProperty(ref _isBackgroundTitleVisible, value);
		}

		private void CreateMonkeyCollection()
		{
			_links.Add(new LicenseLink { Name = "Acr.UserDialogs", LinkUrl = "https://github.com/aritchie/userdialogs/blob/master/LICENSE.md" });
			_links.Add(new LicenseLink { Name = "AndroidAltBeaconLibrary", LinkUrl = "https://github.com/mstein11/Android-AltBeacon-Library/blob/master/LICENSE" });
			_links.Add(new LicenseLink { Name = "CardsView", LinkUrl = "https://github.com/AndreiMisiukevich/CardView/blob/master/LICENSE" });
			_links.Add(new LicenseLink { Name = "Cc.Library.Composition", LinkUrl = "https://www.nuget.org/packages/Cc.Library.Composition/" });
			_links.Add(new LicenseLink { Name = "FluentValidation", LinkUrl = "https://github.com/JeremySkinner/FluentValidation/blob/master/License.txt" });
			_links.Add(new LicenseLink { Name = "Flurl.Http", LinkUrl = "https://github.com/tmenier/Flurl/blob/dev/LICENSE" });
			_links.Add(new LicenseLink { Name = "Plugin.Permissions", LinkUrl = "https://github.com/jamesmontemagno/PermissionsPlugin/blob/master/LICENSE" });
			_links.Add(new LicenseLink { Name = "PrismLibrary", LinkUrl = "https://github.com/PrismLibrary/Prism/blob/master/LICENSE" });
			_links.Add(new LicenseLink { Name = "SQLitePCLRaw.bundle_e_sqlite3", LinkUrl = "https://github.com/ericsink/SQLitePCL.raw/blob/master/LICENSE.TXT" });
			_links.Add(new LicenseLink { Name = "Xam.Plugin.Connectivity", LinkUrl = "https://github.com/jamesmontemagno/ConnectivityPlugin/blob/master/LICENSE" });
			_links.Add(new LicenseLink { Name = "Xamarin.Android.Shortcutbadger", LinkUrl = "https://github.com/neurospeech/xamarin-shortcut-badger/blob/master/LICENSE" });
			_links.Add(new LicenseLink { Name = "Xamarin.Essentials", LinkUrl = "https://github.com/xamarin/Essentials/blob/master/LICENSE" });
			_links.Add(new LicenseLink { Name = "ZXing.Net.Mobile.Forms", LinkUrl = "https://github.com/Redth/ZXing.Net.Mobile/blob/master/LICENSE.txt" });
			_links.Add(new LicenseLink { Name = "Xamarin.Forms, Xamarin.Android, and Xamarin.Firebase by Microsoft", LinkUrl = "https://licenses.nuget.org/MIT" });

			// The observable collection is built from a copy of the list's items, so later
			// additions to _links would not show in the UI.
			LicenseLinks = new ObservableCollection<LicenseLink>(_links);
		}

		public ICommand GoBackCommand
		{
			get { return new Command(async () => { await NavigationManager.NavigateBackModalAsync(); }); }
		}

		public ICommand HtmlLinkCommand
		{
			// The command parameter must be a LicenseLink; its LinkUrl is opened outside the app.
			get { return new Command<LicenseLink>(async (selectedItem) =>
			{
				await Launcher.OpenAsync(selectedItem.LinkUrl);
			}); }
		}

		public override void OnNavigatedTo(INavigationParameters parameters)
		{
			
		}

		public DelegateCommand MessageLinkCommand
		{
			get
			{
				// The _loading flag drops taps that arrive while a navigation is still being
				// awaited, so repeated taps do not stack several browser modals.
				return _messageLinkCommand ?? new DelegateCommand(async () =>
				{
					if (_loading)
						return;

					_loading = true;

					var tzServicesUrl = AppSetup.TZServicesUrl;

					// With an empty or missing services URL nothing opens, but the flag is still
					// cleared below.
					if (!string.IsNullOrEmpty(tzServicesUrl))
					{
						var para = new NavigationParameters();
						var title = _appResourceManager.GetString("TZServices");
						// These key names must match the ones BrowserPageVM.OnNavigatedTo checks,
						// or the browser keeps its default title and has no URL.
						para.Add("Title", title);
						para.Add("SourceUrl", tzServicesUrl);

						await NavigationManager.NavigateModalAsync(typeof(BrowserPage), para);
					}

					_loading = false;
				});
			}
		}
	}
}
