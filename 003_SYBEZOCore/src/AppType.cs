/*
 * Lists the app variants, each pinned to an explicit integer from 0 to 6.
 */
namespace SYBEZO.Core
{
    public enum AppType
    {
        Courier = 0,
        DayLocker = 1,
        Unknown = 2,
        Personal = 3,
        NetReserve = 4,
        SSL = 5,
        Backoffice = 6
    }
}
