using Prism.Navigation;
using SYBEZO.Core.Mvvm;

namespace SYBEZO.Core.ViewModels
{
    /// <summary>
    /// Extends IBaseViewModel with InitVM and Prism navigation handling.
    /// </summary>
    public interface IMyProfilePageVM: IBaseViewModel
    {        
        void InitVM();     
        void OnNavigatedTo(INavigationParameters parameters);
    }
}
