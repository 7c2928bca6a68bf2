/*
 * Numbers the package status groups from Active = 1 upward, so Recovered is 6.
 */
namespace SYBEZO.Core.Models
{
    public enum PackageStatusGroupId
    {
        Active =1,
        Collected,
        Expired,
        Flagged,
        Outbound,
        Recovered
       

    }
}
