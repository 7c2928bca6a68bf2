/*
 * Gives the help page model a busy flag, HTML content and a load call.
 */
namespace SYBEZO.Core.ViewModels
{
    public interface IHelpPageVM
    {        
        bool IsBusy { get; set; }
        string HtmlContent { get; set; }
        void LoadContent();
    }
}
