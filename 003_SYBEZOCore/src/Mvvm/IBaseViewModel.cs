/*
 * A marker interface with no members, implemented by BaseViewModel.
 */
namespace SYBEZO.Core.Mvvm
{
    public interface IBaseViewModel
    {
    }
}
