/*
 * Reads, saves and clears a cached list of PersonalLocker items, in the same shape as the package
 * cache.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using SYBEZO.Core.Models;

namespace SYBEZO.Core.Interfaces
{
    public interface IPersonalLockerCacheService
    {
        Task<IList<PersonalLocker>> GetLockersFromCache();
        Task<bool> SaveLockersToCache(IList<PersonalLocker> packages);
        Task<bool> InvalidateLockersCache();
    }
}
