/*
 * Gives the contact page model a busy flag and a call to load its content.
 */
namespace SYBEZO.Core.ViewModels
{
    public interface IContactUsPageVM
    {        
        bool IsBusy { get; set; }
        void LoadContent();
    }
}
