/*
 * Reports a package count to whoever implements the messenger.
 */
namespace SYBEZO.Core.Messages
{
    public interface IAllPackageMessenger
    {
        void Notify(int packageCount);
    }
}
