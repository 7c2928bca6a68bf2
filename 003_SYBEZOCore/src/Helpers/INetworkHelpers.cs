/*
 * Declares connectivity checks, either general or against a given URL, each with a notify flag
 * that defaults to true.
 */
using System.Threading.Tasks;

namespace SYBEZO.Core.Helpers
{
    public interface INetworkHelpers
    {
       Task<bool> HasInternetConnection(bool notify = true);
        Task<bool> HasInternetConnectionWithUrl(string url, bool notify = true);
    }
}
