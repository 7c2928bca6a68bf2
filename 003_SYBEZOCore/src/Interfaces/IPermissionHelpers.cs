/*
 * Contract with one awaitable, argument-free method and no result.
 */
using System.Threading.Tasks;

namespace SYBEZO.Core.Interfaces
{
    public interface IPermissionHelpers
    {
        Task DisplayLocationPermissionWhenUnknown();
    }
}
