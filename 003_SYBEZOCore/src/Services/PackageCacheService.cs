/*
 * Keeps the last package list in Akavache's LocalMachine cache under the single key
 * "PackageStorage", and all three methods read, replace or drop that same entry.
 */
using System;
using System.Collections.Generic;
using System.Composition;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Akavache;
using SYBEZO.Core.Interfaces;
using SYBEZO.Core.Models;

namespace SYBEZO.Core.Services
{
    [Export(typeof(IPackageCacheService))]
    [Shared]
    public class PackageCacheService : IPackageCacheService
    {
        public PackageCacheService()
        {
            
        }
        
        public async Task<IList<Package>> GetPackagesFromCache()
        {
            try
            {
                return await BlobCache.LocalMachine.GetObject<IList<Package>>("PackageStorage");
            }
            catch (KeyNotFoundException)
            {
                // A missing key yields null rather than an empty list; any other exception
                // propagates to the caller.
                return null;
            }
        }

        public async Task<bool> SavePackagesToCache(IList<Package> packages)
        {
            try
            {
                // Clears any previous entry first, and a missing key is ignored so that a first
                // save still proceeds.
                await BlobCache.LocalMachine.InvalidateObject<IList<Package>>("PackageStorage");
            }
            catch (KeyNotFoundException)
            {
            }

            try
            {
                await BlobCache.LocalMachine.InsertObject<IList<Package>>("PackageStorage", packages);    
            }
            catch (Exception)
            {
                // Insert failures are reported as false instead of being thrown.
                return false;
            }
            return true;
        }
        
        public async Task<bool> InvalidatePackagesCache()
        {
            try
            {
                await BlobCache.LocalMachine.InvalidateObject<IList<Package>>("PackageStorage");
            }
            catch (KeyNotFoundException)
            {
            }
            // Returns true whether or not an entry existed.
            return true;
        }
    }
}
