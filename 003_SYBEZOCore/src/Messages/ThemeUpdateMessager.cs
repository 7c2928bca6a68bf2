/*
 * Sends a payload-free ThemeUpdate message. It has no MEF export, so callers create their own
 * instance.
 */
using Xamarin.Forms;

namespace SYBEZO.Core.Messages
{
    public class ThemeUpdateMessager
    {
        public const string ThemeUpdateMessage = "ThemeUpdate";

        public void NotifyThemeUpdate()
        {
            MessagingCenter.Send(this, ThemeUpdateMessage);
        }
    }
}
