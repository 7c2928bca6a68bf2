/*
 * Shows an alert through Acr.UserDialogs on the main thread and closes it after a given number of
 * seconds. Cancellation and other errors raised while the dialog is up are caught and discarded,
 * so the returned task completes normally on timeout.
 */
using System.Threading;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Xamarin.Forms;

namespace SYBEZO.Core.Helpers
{
    public class DialogHelper
    {
        public static async Task Alert(string message, string title = "Notice", string closeText = "Close", int duration = 5)
        {
            using (CancellationTokenSource cts = new CancellationTokenSource())
            {
                // Duration is in seconds. The default of 5 gives 5000 ms before the token cancels
                // and the dialog is dismissed.
                cts.CancelAfter(duration * 1000);

                try
                {
                    // The dialog call runs on the main thread. The outer await finishes when the
                    // user closes the alert or the token fires.
                    await Device.InvokeOnMainThreadAsync(async () => 
                        {
                            await UserDialogs.Instance.AlertAsync(message, title, closeText, cts.Token);
                        });
                }
                //Time out
                catch (TaskCanceledException) {}
                catch (System.OperationCanceledException) { }
                catch (System.Exception) { }
            }
        }
    }
}
