/*
 * Publishes a package count as an int under the PackageCount key through Xamarin.Forms
 * MessagingCenter. MEF exports one shared instance as IAllPackageMessenger.
 */
using System.Composition;
using Xamarin.Forms;

namespace SYBEZO.Core.Messages
{
    [Export(typeof(IAllPackageMessenger))]
    [Shared]
    public class AllPackageMessenger : IAllPackageMessenger
    {
        public const string PackageCountMessage = "PackageCount";

        public void Notify(int packageCount)
        {
            MessagingCenter.Send(this, PackageCountMessage, packageCount);
        }
    }
}
