/*
 * Exposes a single parameterless method, FlurlHttpConfig, which returns nothing.
 */
namespace SYBEZO.Core.Services
{
    public interface IApiService
    {
        void FlurlHttpConfig();
    }
}
