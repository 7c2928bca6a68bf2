/*
 * Reports whether the terms were accepted, or asks for them to be shown.
 */
namespace SYBEZO.Core.Messages
{
    public interface ITermsOfUseMessenger
    {

        void NotifyAcceptedTerms(bool isAccepted);
        void NotifyShowTerms(bool showConfirmPanel);
    }
}
