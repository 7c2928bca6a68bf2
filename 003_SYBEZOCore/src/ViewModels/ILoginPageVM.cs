/*
 * Exposes the login page model's AppType, which can only be read.
 */
namespace SYBEZO.Core.ViewModels
{
    public interface ILoginPageVM
    {
        AppType AppType { get; }
    }
}
