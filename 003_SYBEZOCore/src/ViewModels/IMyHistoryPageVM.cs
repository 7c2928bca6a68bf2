/*
 * Initializes, reinitializes and loads packages by page, starting at page 1 by default.
 */
using System.Threading.Tasks;

namespace SYBEZO.Core.ViewModels
{
    public interface IMyHistoryPageVM
    {
        void InitVM();
        void ReInitialize();
        Task LoadPackages(int page=1);
    }
}
