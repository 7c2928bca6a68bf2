/*
 * Reads, saves and clears a cached package list; saving and clearing report success as a bool.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using SYBEZO.Core.Models;

namespace SYBEZO.Core.Interfaces
{
    public interface IPackageCacheService
    {
        Task<IList<Package>> GetPackagesFromCache();
        Task<bool> SavePackagesToCache(IList<Package> packages);
        Task<bool> InvalidatePackagesCache();
    }
}
