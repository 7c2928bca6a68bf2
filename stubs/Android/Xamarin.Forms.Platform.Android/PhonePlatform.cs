// Stand-in for the Platform of Xamarin.Forms.Platform.Android (the application's navigation
// root): keeps the modal stack and tells pages when they appear or disappear, as the renderers
// would when a page is attached to or removed from the window; shows Page.DisplayAlert,
// DisplayActionSheet and DisplayPromptAsync as dialogs on the phone.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Phone;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    internal class PhonePlatform : INavigation
    {
        private readonly Application application;
        private readonly List<Page> modals = new List<Page>();
        private Shell shell;

        public PhonePlatform(Application application)
        {
            this.application = application;
            application.DescendantAdded += OnDescendantAdded;
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (sender, args) =>
            {
                var dialog = new Dialog { Title = args.Title, Message = args.Message };
                if (args.Accept != null)
                    dialog.Buttons.Add(args.Accept);
                dialog.Buttons.Add(args.Cancel);
                dialog.Answer = i => Device.BeginInvokeOnMainThread(() => args.SetResult(args.Accept != null && i == 0));
                PhoneState.Show(dialog);
            });
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (sender, args) =>
            {
                var dialog = new Dialog { Title = args.Title };
                if (args.Destruction != null)
                    dialog.Buttons.Add(args.Destruction);
                dialog.Buttons.AddRange(args.Buttons ?? new string[0]);
                if (args.Cancel != null)
                    dialog.Buttons.Add(args.Cancel);
                dialog.Answer = i => Device.BeginInvokeOnMainThread(() => args.SetResult(dialog.Buttons[i]));
                PhoneState.Show(dialog);
            });
            MessagingCenter.Subscribe<Page, PromptArguments>(this, Page.PromptSignalName, (sender, args) =>
            {
                // The phone's dialogs take no typing: accepting answers the initial value.
                var dialog = new Dialog { Title = args.Title, Message = args.Message };
                dialog.Buttons.Add(args.Accept);
                dialog.Buttons.Add(args.Cancel);
                dialog.Answer = i => Device.BeginInvokeOnMainThread(() => args.SetResult(i == 0 ? args.InitialValue ?? string.Empty : null));
                PhoneState.Show(dialog);
            });
        }

        /// <summary>
        /// Takes the application's main page. A shell's current content page is created as the
        /// shell renderer does (its fragments are committed later on the main thread), when the
        /// activity is on screen and whenever the shell moves on. The shell sends its Navigated
        /// event only once that page has appeared.
        /// </summary>
        public void ShowMainPage()
        {
            modals.Clear();
            if (shell != null)
                shell.PropertyChanged -= OnShellPropertyChanged;
            Enable(application.MainPage);
            foreach (var element in application.MainPage?.Descendants() ?? Enumerable.Empty<Element>())
                Enable(element);
            shell = application.MainPage as Shell;
            if (shell == null)
                return;
            shell.PropertyChanged += OnShellPropertyChanged;
            Device.BeginInvokeOnMainThread(CreateShellContent);
        }

        /// <summary>The activity's window shows the page on top.</summary>
        public void Appear()
        {
            Visible = true;
            CurrentPage?.SendAppearing();
            Device.BeginInvokeOnMainThread(CreateShellContent);
        }

        private void OnShellPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Shell.CurrentItem) || e.PropertyName == nameof(Shell.CurrentState))
                Device.BeginInvokeOnMainThread(CreateShellContent);
        }

        private void CreateShellContent()
        {
            if (Visible && shell?.CurrentItem?.CurrentItem?.CurrentItem is IShellContentController content)
                content.GetOrCreateContent();
        }

        /// <summary>
        /// A page with a renderer is "platform enabled": only then does it send its alerts and
        /// action sheets (until then Forms keeps them pending). Every page in the app gets it.
        /// </summary>
        private static void Enable(Element element)
        {
            if (element is Page page)
                page.IsPlatformEnabled = true;
        }

        private void OnDescendantAdded(object sender, ElementEventArgs e) => Enable(e.Element);

        /// <summary>Stops showing the pages' dialogs (the activity hosts another application).</summary>
        public void Detach()
        {
            application.DescendantAdded -= OnDescendantAdded;
            if (shell != null)
                shell.PropertyChanged -= OnShellPropertyChanged;
            MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
            MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName);
            MessagingCenter.Unsubscribe<Page, PromptArguments>(this, Page.PromptSignalName);
        }

        /// <summary>True while the activity is on screen.</summary>
        public bool Visible { get; set; }

        public Page CurrentPage => modals.Count > 0 ? modals[modals.Count - 1] : application.MainPage;

        public IReadOnlyList<Page> ModalStack => modals.ToList();

        public IReadOnlyList<Page> NavigationStack => CurrentPage == null ? new Page[0] : new[] { CurrentPage };

        public Task PushModalAsync(Page modal) => PushModalAsync(modal, true);

        public Task PushModalAsync(Page modal, bool animated)
        {
            var below = CurrentPage;
            if (Visible)
                below?.SendDisappearing();
            modals.Add(modal);
            Enable(modal);
            foreach (var element in modal.Descendants())
                Enable(element);
            if (Visible)
                modal.SendAppearing();
            return Task.CompletedTask;
        }

        public Task<Page> PopModalAsync() => PopModalAsync(true);

        public Task<Page> PopModalAsync(bool animated)
        {
            if (modals.Count == 0)
                throw new InvalidOperationException("PopModalAsync failed because modal stack is currently empty.");
            var modal = modals[modals.Count - 1];
            modals.RemoveAt(modals.Count - 1);
            if (Visible)
            {
                modal.SendDisappearing();
                CurrentPage?.SendAppearing();
            }
            return Task.FromResult(modal);
        }

        public Task PushAsync(Page page) => throw NotGlobal("PushAsync");
        public Task PushAsync(Page page, bool animated) => throw NotGlobal("PushAsync");
        public Task<Page> PopAsync() => throw NotGlobal("PopAsync");
        public Task<Page> PopAsync(bool animated) => throw NotGlobal("PopAsync");
        public Task PopToRootAsync() => throw NotGlobal("PopToRootAsync");
        public Task PopToRootAsync(bool animated) => throw NotGlobal("PopToRootAsync");
        public void InsertPageBefore(Page page, Page before) => throw NotGlobal("InsertPageBefore");
        public void RemovePage(Page page) => throw NotGlobal("RemovePage");

        private static Exception NotGlobal(string what) =>
            new InvalidOperationException(what + " is not supported globally on Android, please use a NavigationPage.");
    }
}
