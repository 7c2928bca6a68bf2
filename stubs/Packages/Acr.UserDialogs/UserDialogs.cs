// Stand-in for Acr.UserDialogs: UserDialogs.Instance shows its alerts, action sheets, loading and
// toasts on the phone stand-in (Phone.PhoneState); a dialog waits until a button is pressed there.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Phone;

namespace Acr.UserDialogs
{
    public enum MaskType
    {
        Black,
        Clear,
        Gradient,
        None
    }

    public class ActionSheetOption
    {
        public ActionSheetOption(string text, Action action = null, string icon = null)
        {
            Text = text;
            Action = action;
            ItemIcon = icon;
        }

        public string Text { get; set; }
        public Action Action { get; set; }
        public string ItemIcon { get; set; }
    }

    public class ActionSheetConfig
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public IList<ActionSheetOption> Options { get; set; } = new List<ActionSheetOption>();
    }

    public interface IUserDialogs
    {
        void ShowLoading(string title = null, MaskType? maskType = null);
        void HideLoading();
        IDisposable Alert(string message, string title = null, string okText = null);
        Task AlertAsync(string message, string title = null, string okText = null, CancellationToken? cancelToken = null);
        IDisposable Toast(string title, TimeSpan? dismissTimer = null);
        IDisposable ActionSheet(ActionSheetConfig config);
    }

    public static class UserDialogs
    {
        public static IUserDialogs Instance { get; set; } = new PhoneUserDialogs();
    }

    /// <summary>The dialogs of the phone stand-in.</summary>
    public class PhoneUserDialogs : IUserDialogs
    {
        private const string DefaultOk = "OK";

        /// <summary>
        /// The maskType argument is ignored in this stub: loading only sets PhoneState.Loading and
        /// logs the title. Acr.UserDialogs instead uses the mask type to shade the screen behind
        /// the loading indicator.
        /// </summary>
        public void ShowLoading(string title = null, MaskType? maskType = null)
        {
            PhoneState.Loading = true;
            PhoneState.WriteLog("loading: " + (title ?? string.Empty));
        }

        public void HideLoading()
        {
            PhoneState.Loading = false;
        }

        public IDisposable Alert(string message, string title = null, string okText = null)
        {
            return Open(NewAlert(message, title, okText, null));
        }

        public Task AlertAsync(string message, string title = null, string okText = null, CancellationToken? cancelToken = null)
        {
            var done = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            var dialog = NewAlert(message, title, okText, () => done.TrySetResult(true));
            var shown = Open(dialog);
            if (cancelToken.HasValue && cancelToken.Value.CanBeCanceled)
            {
                var registration = cancelToken.Value.Register(() =>
                {
                    shown.Dispose();
                    done.TrySetCanceled(cancelToken.Value);
                });
                done.Task.ContinueWith(_ => registration.Dispose(), TaskScheduler.Default);
            }
            return done.Task;
        }

        /// <summary>
        /// The dismissTimer argument is ignored in this stub, so the toast stays in
        /// PhoneState.Toasts until the returned handle is disposed. Acr.UserDialogs instead hides a
        /// toast by itself once its display time runs out.
        /// </summary>
        public IDisposable Toast(string title, TimeSpan? dismissTimer = null)
        {
            PhoneState.Toast(title);
            return new Closer(() => PhoneState.Post(() => PhoneState.Toasts.Remove(title)));
        }

        public IDisposable ActionSheet(ActionSheetConfig config)
        {
            var options = new List<ActionSheetOption>(config.Options ?? new List<ActionSheetOption>());
            var dialog = new Dialog { Title = config.Title, Message = config.Message };
            foreach (var option in options) dialog.Buttons.Add(option.Text);
            dialog.Answer = index =>
            {
                if (index >= 0 && index < options.Count) options[index].Action?.Invoke();
            };
            return Open(dialog);
        }

        private static Dialog NewAlert(string message, string title, string okText, Action onOk)
        {
            var dialog = new Dialog { Title = title, Message = message };
            dialog.Buttons.Add(okText ?? DefaultOk);
            dialog.Answer = _ => onOk?.Invoke();
            return dialog;
        }

        /// <summary>Shows the dialog; disposing the result closes it unanswered.</summary>
        private static IDisposable Open(Dialog dialog)
        {
            PhoneState.Show(dialog);
            return new Closer(() => PhoneState.Post(() => PhoneState.Dialogs.Remove(dialog)));
        }

        private sealed class Closer : IDisposable
        {
            private Action _close;

            public Closer(Action close) => _close = close;

            public void Dispose() => Interlocked.Exchange(ref _close, null)?.Invoke();
        }
    }
}
