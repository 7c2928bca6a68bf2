using System.Composition;
using System.Globalization;
using SYBEZO.Core.Interfaces;

namespace SYBEZO.Core.Android.Helpers
{
    /// <summary>
    /// The device's language, as the culture the app's resources are read in.
    /// </summary>
    [Export(typeof(ILocalize))]
    [Shared]
    public class Localize : ILocalize
    {
        public CultureInfo GetCurrentCultureInfo()
        {
            return CultureInfo.CurrentUICulture;
        }
    }
}
