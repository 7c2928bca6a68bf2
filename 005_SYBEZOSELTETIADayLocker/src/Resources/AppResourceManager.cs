/*
 * Supplies localized strings: a ResourceManager over this assembly is built lazily from the
 * imported setup's resource id, and lookups use the culture read once at construction.
 */
using System.Reflection;
using System.Globalization;
using System.Resources;
using SYBEZO.Core.Interfaces;
using Calmeno.Library.Composition;
using System.Composition;

namespace SYBEZO.SELTETIA.DayLocker.Resources
{
	[Shared]
	[Export(typeof(IAppResourceManager))]
	public class AppResourceManager : IAppResourceManager
	{
		public CultureInfo CultureInfo{ get; private set; }

		private ResourceManager _resourceManager;

        [Import]
        public IAppSetupEx AppSetup { get; set; }

        [ImportingConstructor]
		 public AppResourceManager(ILocalize localize)
		 {
            CultureInfo = localize.GetCurrentCultureInfo();
         }

		public ResourceManager GetResourceManager()
		{
            if (_resourceManager == null)
            {
                string resourceId = AppSetup.ResourceId;

                // Needs AppSetup already imported; the manager is cached for every later call.
                _resourceManager = new ResourceManager(resourceId, typeof(AppResourceManager).GetTypeInfo().Assembly);
            }
            return _resourceManager;
        }

		public string GetString(string key)
		{
			var ret = GetResourceManager().GetString(key, CultureInfo);
			// A missing resource yields the key itself, e.g. "AppName" if absent.
			return ret ?? key;
		}
	}
}
