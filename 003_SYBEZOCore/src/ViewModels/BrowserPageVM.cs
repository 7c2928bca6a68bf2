/*
 * Shows the HTML of a page whose URL and title come from navigation parameters, with a default
 * title from the TermsOfUse resource. LoadContent first needs OnNavigatedTo to have set SourceUrl;
 * it then checks connectivity, fetches the page, and hides page sections by editing the markup
 * text. On a failed status or empty body it shows localized error text instead. When the status
 * check flags a bad response, it returns to the main page after setting the content.
 */
using Acr.UserDialogs;
using Calmeno.Library.Composition;
using FluentValidation;
using Prism.Commands;
using Prism.Navigation;
using System;
using System.Collections.Immutable;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using SYBEZO.Core.Helpers;
using SYBEZO.Core.Interfaces;
using SYBEZO.Core.Mvvm;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SYBEZO.Core.ViewModels
{
	[ExportViewModel(nameof(BrowserPageVM))]
	public class BrowserPageVM : BaseViewModel, IExportViewModel, IBrowserPageVM
	{
		private IContentService _contentService;
		private IAppResourceManager _appResourceManager;
		private bool _isBackgroundTitleVisible;
		private string _htmlContent;
		private string _sourceUrl;

		[System.Composition.Import] public IAppCore AppCore { get; set; }
        [System.Composition.Import] public INetworkHelpers NetworkHelpers { get; set; }

        [System.Composition.ImportingConstructor]
		public BrowserPageVM(IContentService contentService,
			IPlatformServiceEx platformService,
			IAppResourceManager appResourceManager) : base(platformService)
		{
			_contentService = contentService;
			_appResourceManager = appResourceManager;

			Title = _appResourceManager.GetString("TermsOfUse");
        }

		public bool IsBackgroundTitleVisible
		{
			get => _isBackgroundTitleVisible;
			set => SetProperty(ref _isBackgroundTitleVisible, value);
		}

		public string HtmlContent
		{
			get => _htmlContent;
			set => SetProperty(ref _htmlContent, value);
		}

		public string SourceUrl
		{
			get => _sourceUrl;
			set => SetProperty(ref _sourceUrl, value);
		}

		public async Task LoadContent()
		{
			// Without a connection it returns before touching IsBusy, the loading dialog or
			// HtmlContent, so the previous content stays.
			if (!await NetworkHelpers.HasInternetConnectionWithUrl(SourceUrl))
			    return;

			IsBusy = true;
			UserDialogs.Instance.ShowLoading("");
			var start = DateTime.Now;

			var result = await _contentService.GetUrlContent(SourceUrl);

			// This adds a full second rather than the remainder: a 300 ms fetch keeps the dialog
			// up for about 1300 ms, while a 1.5 s fetch adds nothing.
			if (DateTime.Now - start < TimeSpan.FromSeconds(1))
				await Task.Delay(1000); //hack to avoid loading issue on daylocker

			UserDialogs.Instance.HideLoading();
			var badResponse = false;

			// CheckResponseStatus sets badResponse from the status code; the page is used only
			// when that check passes and the body is not blank.
			if (base.CheckResponseStatus(result.StatusCode, out badResponse) && !string.IsNullOrWhiteSpace(result.Data))
			{
				//hide slider and footer section for terms of use
				var data = result.Data.Replace("section class=\"slider\"", "section class=\"slider\" style=\"display:none;\"");
				// Each Replace matches an exact literal, so the style is added only when the tag
				// text appears exactly as written; otherwise that element stays visible.
				data = data.Replace("header id=\"header\"", "header id=\"header\"\" style=\"display:none;\"");
				data = data.Replace("div id=\"footer\"", "div id=\"footer\"\" style=\"display:none;\"");
				data = data.Replace("div id=\"footer-bottom\"", "div id=\"footer-bottom\"\" style=\"display:none;\"");
				HtmlContent = data;
			}
			else
			{
				var errorText = _appResourceManager.GetString("NoContentHtmlText");
				HtmlContent = errorText;
			}

			IsBusy = false;

			// Navigation happens only after HtmlContent and IsBusy are set, so the page state is
			// final even when the user is sent away.
			if (badResponse)
			{
				await AppCore.GoToMainPage(badResponse);
            }
		}

		public ICommand GoBackCommand
		{
			get { return new Command(async () => { await NavigationManager.NavigateBackModalAsync(); }); }
		}

		public ICommand MessageLinkCommand
		{
			get { return new Command(async () =>
			{
				// Opens the same SourceUrl outside the app.
				await Launcher.OpenAsync(SourceUrl);
			}); }
		}

		public override void OnNavigatedTo(INavigationParameters parameters)
		{
			// Missing parameters or keys leave the current Title and SourceUrl unchanged; the
			// values are cast to string.
			if (parameters != null && parameters.ContainsKey("Title"))
				Title = (string) parameters["Title"];

			if (parameters != null && parameters.ContainsKey("SourceUrl"))
				SourceUrl = (string) parameters["SourceUrl"];
		}
	}
}
