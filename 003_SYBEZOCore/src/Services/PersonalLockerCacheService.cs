/*
 * Keeps the user's personal locker list in Akavache's LocalMachine blob cache under one fixed key,
 * so reading, saving and clearing all act on the same entry.
 */
using Akavache;
using System;
using System.Collections.Generic;
using System.Composition;
using System.Reactive.Linq;
using System.Threading.Tasks;
using SYBEZO.Core.Helpers;
using SYBEZO.Core.Interfaces;
using SYBEZO.Core.Models;

namespace SYBEZO.Core.Services
{
	[Export(typeof(IPersonalLockerCacheService))]
	[Shared]
	public class PersonalLockerCacheService : IPersonalLockerCacheService
	{
		public PersonalLockerCacheService()
		{
			
		}

		/// <summary>
		/// Shared by all three methods, so a save replaces whatever list was stored before.
		/// </summary>
		private const string LockersCacheKey = "LockerStorage";
		public async Task<IList<PersonalLocker>> GetLockersFromCache()
		{
			IList<PersonalLocker> item;
			try
			{
				// Akavache reports a missing key with KeyNotFoundException, which becomes a null
				// result here, so callers must treat null as nothing cached.
				item = await BlobCache.LocalMachine.GetObject<IList<PersonalLocker>>(LockersCacheKey);
			}
			catch (KeyNotFoundException)
			{
				item = null;
			}
			return item;
		}

		public async Task<bool> SaveLockersToCache(IList<PersonalLocker> packages)
		{
			try
			{
				// Removing the old entry tolerates an empty cache; only the insert below decides
				// the returned bool.
				await BlobCache.LocalMachine.InvalidateObject<IList<PersonalLocker>>(LockersCacheKey);
			}
			catch (KeyNotFoundException)
			{

			}
			try
			{
				await BlobCache.LocalMachine.InsertObject<IList<PersonalLocker>>(LockersCacheKey, packages);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		public async Task<bool> InvalidateLockersCache()
        {
            try
            {
                await BlobCache.LocalMachine.InvalidateObject<IList<PersonalLocker>>(LockersCacheKey);
            }
            catch (KeyNotFoundException)
            {

            }
			// Returns true whether or not an entry existed.
			return true;
        }
	}
}
