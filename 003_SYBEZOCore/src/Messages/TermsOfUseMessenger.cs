/*
 * Sends terms-of-use events through MessagingCenter from a shared MEF export. One carries whether
 * the terms were accepted, and the other asks for the terms to be shown, with a flag for the
 * confirm panel. Both payloads are bool, so subscribers need a bool argument.
 */
using System.Composition;
using Xamarin.Forms;

namespace SYBEZO.Core.Messages
{
    [Export(typeof(ITermsOfUseMessenger))]
    [Shared]
    public class TermsOfUseMessenger : ITermsOfUseMessenger
    {
        public const string AcceptTermsMessage = "AcceptedTerms";
        public const string ShowTermsMessage = "ShowTerms";

        public void NotifyAcceptedTerms(bool isAccepted)
        {
            MessagingCenter.Send(this, AcceptTermsMessage, isAccepted);
        }

        public void NotifyShowTerms(bool showConfirmPanel)
        {
            MessagingCenter.Send(this, ShowTermsMessage, showConfirmPanel);
        }
    }
}
