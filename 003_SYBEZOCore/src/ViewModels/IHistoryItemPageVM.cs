/*
 * Exposes only the Prism navigation hook, which receives INavigationParameters.
 */
using Prism.Navigation;

namespace SYBEZO.Core.ViewModels
{
    public interface IHistoryItemPageVM
    {
        void OnNavigatedTo(INavigationParameters parameters);
    }
}
