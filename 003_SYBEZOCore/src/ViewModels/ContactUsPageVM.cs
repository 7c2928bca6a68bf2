/*
 * Loads the contact-us HTML by content type rather than by URL, and shows localized error text
 * when the fetch fails or returns nothing. The class is exported with Shared, so the container
 * hands out one instance for IContactUsPageVM. LoadContent starts the work on a background task
 * and returns at once. As in the browser page, a bad response status sends the app back to the
 * main page.
 */
using Acr.UserDialogs;
using Calmeno.Library.Composition;
using FluentValidation;
using Prism.Commands;
using Prism.Navigation;
using System;
using System.Collections.Immutable;
using System.Composition;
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
	[ExportViewModel(nameof(ContactUsPageVM))]
	[Export(typeof(IContactUsPageVM)), Shared]
	public class ContactUsPageVM : BaseNavigationViewModel, IExportViewModel, IContactUsPageVM
	{
		private IAppCore _appCore;
		private IContentService _contentService;
		private IAppResourceManager _appResourceManager;
		private INetworkHelpers _networkHelpers;
		private bool _isBackgroundTitleVisible;
		private string _htmlContent;

		[ImportingConstructor]
		public ContactUsPageVM(IAppCore appCore,
			IContentService contentService,
			IPlatformServiceEx platformService,
			IAppResourceManager appResourceManager,
			INetworkHelpers networkHelpers) : base(platformService)
		{
			_appCore = appCore;
			_contentService = contentService;
			_appResourceManager = appResourceManager;
			_networkHelpers = networkHelpers;

			Title = appResourceManager.GetString("ContactUs");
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

		public ICommand GoBackCommand
		{
			get { return new Command(async () => { await NavigationManager.NavigateBackModalAsync(); }); }
		}

		public void LoadContent()
		{
			// Task.Run means callers cannot await completion; IsBusy and HtmlContent change later,
			// from the task.
			Task.Run(async () =>
			{
				// No connection means no loading dialog and no change to HtmlContent.
				if (!await _networkHelpers.HasInternetConnection())
					return;

				IsBusy = true;
				UserDialogs.Instance.ShowLoading("");
				var start = DateTime.Now;

				var result = await _contentService.GetContent(ContentType.ContactUs);

				if (DateTime.Now - start < TimeSpan.FromSeconds(1))
					await Task.Delay(1000); //hack to avoid loading issue on daylocker

				UserDialogs.Instance.HideLoading();
				bool badResponse = false;

				// Content is shown only when the status check passes and the body is not blank;
				// otherwise the NoContentHtmlText resource is shown.
				if (base.CheckResponseStatus(result.StatusCode, out badResponse) && !string.IsNullOrWhiteSpace(result.Data))
				{
					HtmlContent = result.Data;
				}
				else
				{
					HtmlContent = _appResourceManager.GetString("NoContentHtmlText");
				}

				IsBusy = false;

				// Only a status that CheckResponseStatus flags as bad triggers navigation, after
				// the content and busy state are set.
				if (badResponse)
				{
					await _appCore.GoToMainPage(badResponse);
				}
			});
		}
	}
}
