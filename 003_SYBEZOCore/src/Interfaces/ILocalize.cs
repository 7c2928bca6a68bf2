/*
 * Returns the culture currently in effect, as a CultureInfo.
 */
using System.Globalization;

namespace SYBEZO.Core.Interfaces
{
    public interface ILocalize
    {
        CultureInfo GetCurrentCultureInfo();
    }
}
